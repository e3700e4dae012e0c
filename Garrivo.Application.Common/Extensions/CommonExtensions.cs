/*
 * Extension helpers shared across the application: a fixed-pattern date string, a SHA-1 hash
 * through the ASP.NET forms-authentication helper, and a name/value listing of any enum type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Web;
using System.Web.Security;

namespace Garrivo.Application.Common.Extensions
{
    public static class CommonExtensions
    {
        /// <summary>
        /// Uses a 24-hour clock with milliseconds and no time zone.
        /// </summary>
        public static string ToSqlDateFormat(this DateTime dateTime)
        {
            return dateTime.ToString("yyyy-MM-dd HH:mm:ss.fff");
        }

        /// <summary>
        /// Returns the hexadecimal SHA-1 digest that FormsAuthentication produces for the input.
        /// </summary>
        public static string ToHash(this string password)
        {
            return FormsAuthentication.HashPasswordForStoringInConfigFile(password,
                   "sha1");
        }

        /// <summary>
        /// Throws InvalidEnumArgumentException for any non-enum type instead of returning an empty
        /// sequence.
        /// </summary>
        public static IEnumerable<object> GetEnumStates(this Type enumType)
        {
            if (!enumType.IsEnum)
                throw new System.ComponentModel.InvalidEnumArgumentException(
                    "Passed argument type is not System.Enum");

            var names = Enum.GetNames(enumType);

            // Each item is an anonymous object with the member name and its parsed enum value; the
            // cast to object lets the anonymous type be returned from a public method.
            return names.Select(name => new
            {
                Name = name
                ,
                ID = Enum.Parse(enumType, name)

            }).Cast<object>();
        }

    }
}
