/*
 * Tests the Either union of a success int or a failure Exception: building each case, reading its
 * tag and item, printing, ordering, and equality with hashing. The two helpers fix the type
 * arguments so each test builds a result in one call. Ordering and equality are checked both
 * through the plain interfaces and through IStructuralComparable and IStructuralEquatable with
 * F#'s generic comparers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.FSharp.Core;
using Xunit;

namespace Fsdk.Tests
{
    public class EitherTests
    {
        private static Either<int, Exception> Success(int value) => Either<int, Exception>.NewSuccessfulValue(value);

        private static Either<int, Exception> Failure(Exception error) => Either<int, Exception>.NewFailureResult(error);

        [Fact]
        public void MakesAndReadsBothCases()
        {
            var success = Success(42);
            Assert.True(success.IsSuccessfulValue);
            Assert.False(success.IsFailureResult);
            // Tag is 1 here and 0 for a failure, which matches the ordering test where failures
            // come before successes.
            Assert.Equal(1, success.Tag);
            Assert.Equal(42, Assert.IsType<Either<int, Exception>.SuccessfulValue>(success).Item);

            var error = new FormatException("bad");
            var failure = Failure(error);
            Assert.True(failure.IsFailureResult);
            Assert.False(failure.IsSuccessfulValue);
            Assert.Equal(0, failure.Tag);
            // Assert.Same shows the failure holds the very exception passed in.
            Assert.Same(error, Assert.IsType<Either<int, Exception>.FailureResult>(failure).Item);
        }

        [Fact]
        public void PrintsThroughFSharpFormatting()
        {
            Assert.Equal("SuccessfulValue 42", Success(42).ToString());
            // The string item prints quoted, so the item's text depends on its type rather than on
            // its own ToString.
            Assert.Equal("SuccessfulValue \"hi\"", Either<string, Exception>.NewSuccessfulValue("hi").ToString());
            Assert.Equal("FailureResult System.FormatException: bad", Failure(new FormatException("bad")).ToString());

            // __DebugDisplay is non-public, so it is reached by reflection; it gives the same text
            // as ToString.
            var debugDisplay = typeof(Either<int, Exception>).GetMethod("__DebugDisplay", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.Equal("SuccessfulValue 42", debugDisplay.Invoke(Success(42), null));
        }

        [Fact]
        public void OrdersFailuresFirstThenSuccessesByItem()
        {
            var failure = Failure(new FormatException("bad"));
            // The list holds one failure, so the sort never compares two failures, which would
            // throw.
            var results = new List<Either<int, Exception>> { Success(3), Success(1), failure, null };
            results.Sort();
            // null sorts first because a result compares greater than null, as the next check
            // shows.
            Assert.Equal(new[] { null, failure, Success(1), Success(3) }, results);

            Assert.Equal(1, Success(1).CompareTo((object) null));
            // Two successes compare by their items, so 1 against 2 gives -1.
            Assert.Equal(-1, ((IStructuralComparable) Success(1)).CompareTo(Success(2), LanguagePrimitives.GenericComparer));
            Assert.Equal(1, ((IStructuralComparable) Success(1)).CompareTo(failure, LanguagePrimitives.GenericComparer));
        }

        [Fact]
        public void CompareToRejectsOtherTypesAndUncomparableFailures()
        {
            // Comparing against a value that is not a result throws rather than returning an
            // order.
            Assert.Throws<InvalidCastException>(() => Success(1).CompareTo("1"));
            Assert.Throws<InvalidCastException>(() => ((IStructuralComparable) Success(1)).CompareTo("1", LanguagePrimitives.GenericComparer));
            // Exception does not implement IComparable, so two failures cannot be ordered.
            Assert.Throws<ArgumentException>(() => Failure(new Exception("a")).CompareTo(Failure(new Exception("b"))));
        }

        [Fact]
        public void EqualResultsAreEqualAndHashAlike()
        {
            var error = new FormatException("bad");
            // Five adds leave three members: the repeated Success(1) and the two failures holding
            // the same exception each collapse.
            var set = new HashSet<Either<int, Exception>> { Success(1), Success(1), Success(2), Failure(error), Failure(error) };
            Assert.Equal(3, set.Count);
            Assert.Contains(Failure(error), set);
            Assert.False(Success(1).Equals(Failure(error)));
            // A result never equals its bare item.
            Assert.False(Success(1).Equals((object) 1));

            var comparer = LanguagePrimitives.GenericEqualityComparer;
            var one = (IStructuralEquatable) Success(1);
            Assert.True(one.Equals(Success(1), comparer));
            Assert.False(one.Equals(Success(2), comparer));
            Assert.Equal(one.GetHashCode(comparer), ((IStructuralEquatable) Success(1)).GetHashCode(comparer));
        }
    }
}
