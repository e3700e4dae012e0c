/*
 * Serves the product catalogue as categories, groups within a category, and items, each with its
 * own routes. Reads go straight to the products service. Every add, update and delete calls the
 * service and then SaveChanges on the injected context, and all actions inherit BaseController's
 * cookie check.
 */
using System.Collections.Generic;
using System.Web.Http;
using Garrivo.Application.BLL.Interfaces;
using Garrivo.Application.Common.Filters;
using Garrivo.Application.Common.viewModels;
using Garrivo.Application.DAL.Entities.Interfaces.IContext;

namespace Garrivo.Application.WebApi.Contollers
{
	public class ProductsController : BaseController
	{
		private readonly IProductsService _productsService;
		private readonly IGarrivoContext _garriVoContext;

		public ProductsController(IProductsService productsService, IGarrivoContext context)
		{
			_productsService = productsService;
			_garriVoContext = context;
		}

		[HttpGet]
		[Route("api/Categories/GetAll/")]
		public IEnumerable<CategoryViewModel> GetCategories([FromUri] bool all, [FromUri] int? franchiseeId = null)
		{
			// all is passed through unchanged, and franchiseeId stays null when the query string
			// omits it, e.g. api/Categories/GetAll/?all=true.
			return this._productsService.GetCategories(all, franchiseeId);
		}

		[HttpGet]
		[Route("api/Groups/GetByCategoryId")]
		public IEnumerable<GroupViewModel> GetGroups([FromUri] int id)
		{
			return this._productsService.GetGroupsByCategory(id);
		}

		[HttpPost]
		[Route("api/Items/AddItem")]
		public void AddItem([FromBody] ItemViewModel model)
		{
			this._productsService.AddProduct(model);

			_garriVoContext.SaveChanges();
		}

		[HttpPut]
		[Route("api/Items/UpdateItem/{id}")]
		public void UpdateItem([FromUri] long id, [FromBody] ItemViewModel model)
		{
			// UpdateProduct takes the model before the id, the reverse of the argument order the
			// other controllers use for their update calls.
			this._productsService.UpdateProduct(model, id);

			_garriVoContext.SaveChanges();
		}

		[HttpGet]
		[Route("api/Groups/GetItems")]
		public FilterViewModel<ItemViewModel> GetItems([FromUri] ProductsFilter filter)
		{
			// Items and Count are separate service calls on the same ProductsFilter; Count comes
			// from its own query rather than from the Items returned.
			return new FilterViewModel<ItemViewModel>
			{
				Items = this._productsService.GetItems(filter),
				Count = this._productsService.GetCount(filter)
			};
		}

		[HttpDelete]
		[Route("api/Items/Remove")]
		public void DeleteProduct([FromBody] int id)
		{
			// Item, category and group deletes all take a bare integer id from the request body,
			// e.g. a DELETE whose body is 15.
			this._productsService.Remove(id);

			_garriVoContext.SaveChanges();
		}

		[HttpPost]
		[Route("api/Category/Add")]
		public void AddCategory([FromBody] CategoryViewModel model)
		{
			this._productsService.AddCategory(model);

			_garriVoContext.SaveChanges();
		}

		[HttpDelete]
		[Route("api/Category/Delete")]
		public void DeleteCategory([FromBody] int id)
		{
			this._productsService.DeleteCategory(id);

			_garriVoContext.SaveChanges();
		}

		[HttpPut]
		[Route("api/Category/Update")]
		public void Updatecategory([FromBody] CategoryViewModel model)
		{
			// Category and group updates carry their id inside the model, because their routes
			// have no id segment.
			this._productsService.UpdateCategory(model);

			_garriVoContext.SaveChanges();
		}

		[HttpPost]
		[Route("api/Group/Add")]
		public void AddGroup([FromBody] GroupViewModel model)
		{
			this._productsService.AddGroup(model);

			_garriVoContext.SaveChanges();
		}

		[HttpDelete]
		[Route("api/Group/Delete")]
		public void DeleteGroup([FromBody] int id)
		{
			this._productsService.DeleteGroup(id);

			_garriVoContext.SaveChanges();
		}

		[HttpPut]
		[Route("api/Group/Update")]
		public void UpdateGroup([FromBody] GroupViewModel model)
		{
			this._productsService.UpdateGroup(model);

			_garriVoContext.SaveChanges();
		}
	}
}
