using System;
using System.Collections.Generic;
using Fsdk;

namespace Example
{
    internal static class Program
    {
        /// <summary>
        /// Turns each argument into a result, an int or the exception that parsing it threw, and
        /// prints the results sorted, then how many distinct results there are.
        /// </summary>
        private static void Main(string[] args)
        {
            var results = new List<Either<int, Exception>>();
            foreach (var arg in args)
            {
                try
                {
                    results.Add(Either<int, Exception>.NewSuccessfulValue(int.Parse(arg)));
                }
                catch (Exception e)
                {
                    results.Add(Either<int, Exception>.NewFailureResult(e));
                }
            }

            // Counted before the sort, which can lose items from the list when it throws.
            var distinct = new HashSet<Either<int, Exception>>(results).Count;
            try
            {
                results.Sort();
                foreach (var result in results)
                {
                    Console.WriteLine(result.ToString());
                }
            }
            catch (InvalidOperationException e) when (e.InnerException is ArgumentException)
            {
                // Two failures cannot be ordered; List.Sort wraps the ArgumentException this throws.
                Console.WriteLine(e.InnerException.Message);
            }

            Console.WriteLine($"{distinct} distinct results");
        }
    }
}
