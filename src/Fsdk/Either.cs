/*
 * Holds a two-case result: either a successful value or a failing exception, with equality,
 * hashing, ordering and printing. Instances come only from NewFailureResult and
 * NewSuccessfulValue, which wrap the item in one of the two nested case classes. Callers test the
 * case with IsFailureResult, IsSuccessfulValue or Tag, then read Item from the case class. Each
 * comparison and equality method compares the case tag first (0 for failure, 1 for success) and
 * compares items only when both sides are the same case. The two view classes let the debugger
 * show each case's item.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;

namespace Fsdk
{
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class Either<Val, Err> : IEquatable<Either<Val, Err>>, IStructuralEquatable, IComparable<Either<Val, Err>>, IComparable, IStructuralComparable where Err : Exception
    {
        /// <summary>
        /// The internal constructor stops code outside this assembly from deriving new cases, so
        /// FailureResult and SuccessfulValue stay the only two forms the casts below rely on.
        /// </summary>
        [DebuggerNonUserCode]
        internal Either()
        {
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static Either<Val, Err> NewFailureResult(Err item)
        {
            return new FailureResult(item);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] public bool IsFailureResult => this is FailureResult;

        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static Either<Val, Err> NewSuccessfulValue(Val item)
        {
            return new SuccessfulValue(item);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsSuccessfulValue => this is SuccessfulValue;

        /// <summary>
        /// Gives 0 for FailureResult and 1 for SuccessfulValue; the comparison methods compute the
        /// same numbers inline.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag => this is SuccessfulValue ? 1 : 0;

        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            // Renders the value through FSharp.Core's %A structured printing, with extra format
            // flags, for the DebuggerDisplay attributes.
            return ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<FSharpFunc<Either<Val, Err>, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<FSharpFunc<Either<Val, Err>, string>, Unit, string, string, Either<Val, Err>>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders by case first and by item second, so every failure sorts before every success
        /// whatever their items.
        /// </summary>
        public int CompareTo(Either<Val, Err> obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    var thisTag = this is SuccessfulValue ? 1 : 0;
                    int otherTag = obj is SuccessfulValue ? 1 : 0;
                    if (thisTag != otherTag)
                    {
                        // The tags differ only as 0 and 1, so this yields -1 for failure versus
                        // success and 1 for success versus failure.
                        return thisTag - otherTag;
                    }

                    if (this is FailureResult failureResult2)
                    {
                        // The cast cannot fail because the tags matched, so obj is the same case
                        // as this.
                        var failureResult3 = (FailureResult) obj;
                        var item2 = failureResult2.item;
                        var item3 = failureResult3.item;
                        // Items are compared with FSharp.Core's default generic comparer, which
                        // handles IComparable and structural types.
                        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Err>(LanguagePrimitives.GenericComparer, item2, item3);
                    }

                    var successfulValue2 = (SuccessfulValue) this;
                    var successfulValue3 = (SuccessfulValue) obj;
                    var value2 = successfulValue2.item;
                    var value3 = successfulValue3.item;
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Val>(LanguagePrimitives.GenericComparer, value2, value3);
                }

                // A non-null value ranks above a null argument.
                return 1;
            }

            return obj != null ? -1 : 0;
        }

        /// <summary>
        /// The cast throws InvalidCastException if obj is neither null nor this Either type; a null
        /// obj falls through to the null branch and returns 1.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((Either<Val, Err>) obj);

        /// <summary>
        /// Same ordering as CompareTo(Either), but items are compared with the caller's comparer so
        /// structural comparison can be customised.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            var x = (Either<Val, Err>) obj;
            if (this != null)
            {
                if (!(x is null))
                {
                    var thisTag = this is SuccessfulValue ? 1 : 0;
                    int otherTag = x is SuccessfulValue ? 1 : 0;
                    if (thisTag != otherTag)
                    {
                        return thisTag - otherTag;
                    }

                    if (this is FailureResult failureResult2)
                    {
                        var failureResult3 = (FailureResult) x;
                        var item2 = failureResult2.item;
                        var item3 = failureResult3.item;
                        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Err>(comp, item2, item3);
                    }

                    var successfulValue2 = (SuccessfulValue) this;
                    var successfulValue3 = (SuccessfulValue) x;
                    var value2 = successfulValue2.item;
                    var value3 = successfulValue3.item;
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Val>(comp, value2, value3);
                }

                return 1;
            }

            return x != null ? -1 : 0;
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            if (this == null) return 0;
            {
                // The hash starts from the case tag so the two cases with equal-hashing items
                // still hash differently.
                var hashVal = 0;
                if (this is FailureResult failureResult)
                {
                    hashVal = 0;
                    // With hashVal 0 the shift terms vanish, so a failure hashes to the fixed
                    // constant plus the item's hash; int arithmetic wraps on overflow instead of
                    // throwing.
                    hashVal = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Err>(comp, failureResult.item) + ((hashVal << 6) + (hashVal >> 2)));
                    return hashVal;
                }

                var successfulValue = (SuccessfulValue) this;
                // With hashVal 1, (1 << 6) + (1 >> 2) is 64, so a success hashes to the constant
                // plus the item's hash plus 64.
                hashVal = 1;
                hashVal = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Val>(comp, successfulValue.item) + ((hashVal << 6) + (hashVal >> 2)));
                return hashVal;
            }
        }

        /// <summary>
        /// Uses FSharp.Core's default equality comparer so GetHashCode agrees with the Equals
        /// overloads.
        /// </summary>
        public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Equality taking a comparer: it needs the same case, then items equal under comp; any
        /// object of another type gives false.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this == null) return obj == null;
            if (!(obj is Either<Val, Err> sum)) return false;

            // Differing tags mean different cases, so no item comparison is needed.
            if ((this is SuccessfulValue ? 1 : 0) != (sum is SuccessfulValue ? 1 : 0))
            {
                return false;
            }

            if (this is FailureResult failureResult2)
            {
                var failureResult3 = (FailureResult) sum;
                var item = failureResult2.item;
                var item2 = failureResult3.item;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Err>(comp, item, item2);
            }

            var successfulValue2 = (SuccessfulValue) this;
            var successfulValue3 = (SuccessfulValue) sum;
            var value = successfulValue2.item;
            var value2 = successfulValue3.item;
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Val>(comp, value, value2);
        }

        /// <summary>
        /// Typed equality: a null argument gives false, differing cases give false, and same-case
        /// items are checked with FSharp.Core's equivalence-relation generic equality.
        /// </summary>
        public bool Equals(Either<Val, Err> obj)
        {
            if (this == null) return obj == null;
            if (obj == null) return false;
            var thisTag = this is SuccessfulValue ? 1 : 0;
            int otherTag = obj is SuccessfulValue ? 1 : 0;
            if (thisTag != otherTag)
            {
                return false;
            }

            if (this is FailureResult failureResult2)
            {
                var failureResult3 = (FailureResult) obj;
                return LanguagePrimitives.HashCompare
                    .GenericEqualityERIntrinsic<Err>(failureResult2.item, failureResult3.item);
            }

            var successfulValue2 = (SuccessfulValue) this;
            var successfulValue3 = (SuccessfulValue) obj;
            return LanguagePrimitives.HashCompare
                .GenericEqualityERIntrinsic<Val>(successfulValue2.item, successfulValue3.item);
        }

        /// <summary>
        /// Rejects non-Either objects, including null, before deferring to the typed Equals.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            if (!(obj is Either<Val, Err> sum))
            {
                return false;
            }

            return Equals(sum);
        }

        [Serializable]
        [DebuggerTypeProxy(typeof(Either<,>.FailureResultView))]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class FailureResult : Either<Val, Err>
        {
            /// <summary>
            /// Hidden from the debugger because Item and the view class already expose it.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal readonly Err item;

            [DebuggerNonUserCode]
            internal FailureResult(Err item)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public Err Item => item;
        }

        [Serializable]
        [DebuggerTypeProxy(typeof(Either<,>.SuccessfulValueView))]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class SuccessfulValue : Either<Val, Err>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal readonly Val item;

            [DebuggerNonUserCode]
            internal SuccessfulValue(Val item)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public Val Item => item;
        }

        /// <summary>
        /// Debugger proxy for FailureResult, exposing only the wrapped exception as Item.
        /// </summary>
        [SpecialName]
        internal class FailureResultView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FailureResult _obj;

            [DebuggerNonUserCode]
            public FailureResultView(FailureResult obj)
            {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public Err Item => _obj.item;
        }

        [SpecialName]
        internal class SuccessfulValueView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal SuccessfulValue _obj;

            [DebuggerNonUserCode]
            public SuccessfulValueView(SuccessfulValue obj)
            {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public Val Item => _obj.item;
        }
    }
}
