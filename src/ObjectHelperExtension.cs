/*
 * Turns an object's public properties into URL-encoded form content, one field per property name,
 * valued by ToString or null.
 */
using System.Linq;
using System.Net.Http;

namespace Deploy
{
    public static class ObjectHelperExtension
    {
        public static FormUrlEncodedContent ToFormData(this object obj)
        {
            return new FormUrlEncodedContent(
            obj.GetType().GetProperties()
                    .ToDictionary(
                        p => p.Name,
                        p => p.GetValue(obj)?.ToString()
            ));
        }
    }
}
