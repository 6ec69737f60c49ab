/*
 * Flattens an exception tree into its messages, depth first: its own message, then each inner
 * exception's messages recursively. An AggregateException with inner exceptions contributes all of
 * them; otherwise only InnerException is followed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Deploy
{
    public static class ExceptionExtensions
    {
        public static IEnumerable<string> Messages(this Exception ex)
        {
            if (ex == null) yield break;

            yield return ex.Message;

            var inners = Enumerable.Empty<Exception>();
            // Using InnerExceptions rather than InnerException keeps messages beyond the first
            // aggregated one.
            if (ex is AggregateException &&
                (ex as AggregateException).InnerExceptions.Any())
            {
                inners = (ex as AggregateException).InnerExceptions;
            }
            else if (ex.InnerException != null)
            {
                inners = new Exception[] { ex.InnerException };
            }

            foreach (var inner in inners)
            {
                foreach (var msg in inner.Messages())
                {
                    yield return msg;
                }
            }
        }
    }
}
