/*
 * Manages user accounts. Lists and counts go through an EntityQueryFilterHelper over the users
 * repository and use the same UsersFilter. The service also maps between User entities and view
 * models, creates, updates and deletes users, and detaches a user from its franchisee. Passwords
 * are hashed with ToHash when a user is created, and when an update carries a value that differs
 * from the stored one.
 */
using Garrivo.Application.BLL.Helpers;
using Garrivo.Application.BLL.Interfaces;
using Garrivo.Application.BLL.Interfaces.Mappers;
using Garrivo.Application.Common.enums;
using Garrivo.Application.Common.Extensions;
using Garrivo.Application.Common.Filters;
using Garrivo.Application.Common.viewModels;
using Garrivo.Application.DAL.Entities.Entities;
using Garrivo.Application.DAL.Entities.Interfaces.IRepository;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Garrivo.Application.BLL.Services
{
    public class UsersService : IUsersService,IUserMapper
    {
      
        private readonly IUsersRepository _usersRepository;
        /// <summary>
        /// Built from the same repository instance as _usersRepository, so filtered reads and
        /// direct writes go through one repository.
        /// </summary>
        private readonly EntityQueryFilterHelper<User,UsersFilter> _filterHelper;

        public UsersService(IUsersRepository usersRepository)
        {
            _filterHelper = new EntityQueryFilterHelper<User,UsersFilter>(usersRepository);
            _usersRepository = usersRepository;
        }

        public IEnumerable<UserViewModel> GetAllUsers(UsersFilter filter)
        {
            // Include is applied to the filtered query before ToList, so the franchisee is loaded
            // with each user for the name shown by MapToViewModel.
            var users = _filterHelper.FilterData(filter).Include(x => x.Franchisee);
            return users.ToList().Select(MapToViewModel).ToList();
        }

        public int GetUsersCount(UsersFilter filter)
        {
            return _filterHelper.GetCount(filter);
        }

        public IEnumerable<object> GetUserTypes()
        {
            return typeof(UserType).GetEnumStates();
        }

        public UserViewModel MapToViewModel(User user)
        {
            // Password is copied as stored, which is the hash. UpdateUser compares against that
            // value, so a round-tripped model keeps its password.
            var viewModel = new UserViewModel()
            {
                Id = user.Id,
                Deleted = user.Deleted,
                EmailAddress = user.EmailAddress,
                FirstName = user.FirstName,
                FranchiseeID = user.FranchiseeID,
                Hidden = user.Hidden,
                LastName =user.LastName,
                Modified =user.Modified,
                Password = user.Password,
                UserType = user.UserType,
                FranchiseeName = user.Franchisee?.LegalName,
                UserTypeText = Enum.GetName(typeof(UserType),user.UserType)
            };
            return viewModel;
        }

        public User MapToEntity(UserViewModel user)
        {
            // Id and Deleted are left unset, and the password is hashed before it is stored.
            return new User()
            {
                EmailAddress = user.EmailAddress,
                FirstName = user.FirstName,
                LastName = user.LastName,
                FranchiseeID = user.FranchiseeID,
                Password = user.Password.ToHash(),
                UserType = user.UserType,
                Hidden = user.Hidden,
                Modified = DateTime.Now,
            };
        }

        public void UpdateUser(int id,UserViewModel model)
        {
            // Loads the user by id and applies the view model through the private overload, which
            // has the same name but takes the entity.
            var entity = _usersRepository.GetById(id);
            UpdateUser(entity, model);
        }

        private void UpdateUser(User user, UserViewModel model)
        {
            user.FirstName = model.FirstName;
            user.LastName = model.LastName;
            user.UserType = model.UserType;
            user.Hidden = model.Hidden;
            // A password sent back as the stored hash (as the user list gives it) is kept as is.
            if (model.Password != user.Password)
            {
                // A password that differs from the stored one is hashed before it is stored, so
                // the plain value is not kept on this path.
                user.Password = model.Password.ToHash();
            }
            user.FranchiseeID = model.FranchiseeID;
            user.EmailAddress = model.EmailAddress;
            user.Modified = DateTime.Now;
        }

        public void AddUser(UserViewModel model)
        {
            var entity = MapToEntity(model);
            _usersRepository.Add(entity);
        }

        public void RemoveUser(int userId)
        {
            _usersRepository.DeleteBy(x=> x.Id == userId);
        }

        public void UnassignUser(int userId)
        {
            // Clears the franchisee link and saves through Update; the user itself is kept.
            var user = _usersRepository.GetById(userId);
            user.FranchiseeID = null;
            _usersRepository.Update(user);
        }
    }
}
