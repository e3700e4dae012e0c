/*
 * Turns a sort column name into a lambda for an ordering call. It picks a key selector from the
 * caller's dictionary, and when that selector boxes its result to object, it rebuilds the selector
 * with the property's real type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Garrivo.Application.DAL.Helpers
{
    public static class SortRuleProcessor<TEntity> where TEntity:class
    {
        public static LambdaExpression GetSortRule(string sortBy, bool? isAsc, Dictionary<string, Expression<Func<TEntity, object>>> sortKeySelectors)
        {
            if (sortKeySelectors == null || sortKeySelectors.Count == 0)
            {
                throw new ArgumentException("There is no sortBy properties");
            }

            // When no direction is given, sortBy is ignored and the first selector in enumeration
            // order is used.
            if (isAsc == null)
            {
                return GetRule(sortKeySelectors.First().Value);
            }

            if (!sortKeySelectors.ContainsKey(sortBy))
            {
                throw new NotSupportedException("Unknown Column Name");
            }

            return GetRule(sortKeySelectors[sortBy]);
        }

        private static LambdaExpression GetRule(Expression<Func<TEntity, object>> sortKeySelector)
        {
            var body = sortKeySelector.Body;
            // For an int Id, e => e.Id has the body Convert(e.Id); stripping the Convert gives
            // Func<TEntity, int>. A string property has no Convert and is returned unchanged.
            return (body.NodeType == ExpressionType.Convert || body.NodeType == ExpressionType.ConvertChecked) ? GetUpdatedRule(body, sortKeySelector.Parameters) : sortKeySelector;
        }

        private static LambdaExpression GetUpdatedRule(Expression body, IEnumerable<ParameterExpression> parameters)
        {
            var operand = ((UnaryExpression) body).Operand;
            var funcType = Expression.GetFuncType(typeof (TEntity), operand.Type);
            return Expression.Lambda(funcType, operand, parameters);
        }
    }
}
