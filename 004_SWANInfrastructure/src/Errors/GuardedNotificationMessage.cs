using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace SWAN.Infrastructure.Errors
{
    /// <summary>
    /// GuardedNotificationMessage provides a mechanism for displaying a notification to the user
    /// only once and only if another property has changed
    /// </summary>
    public static class GuardedNotificationMessage
    {

        /// <summary>
        /// In the event that your have a checker that listens to two or more objects on the
        /// same type of property and the errors apply to both objects. you should assign
        /// a new unique identifier to each Identity object.
        /// 
        /// i.e.
        /// var parentA = new GroupSOGOExpressionGroup();
        /// var parentB = new GroupSOGOExpressionGroup();
        /// if(ValidationMessages.CanAskMessage(new Identity(parentA), parentA))
        /// do some check on parentA
        /// if(ValidationMessages.CanAskMessage(new Identity(parentB), parentB))
        /// do some check on parentB
        /// </summary>
        /// <summary>
        /// Default initializer
        /// </summary>
        static GuardedNotificationMessage()
        {
            lockObject = new object();
            previousTimes = new Dictionary<int, int>();
            previousValues = new Dictionary<Tuple<Type, object>, object>();
            defaultMaxCalls = 1;
        }

        /// <summary>
        /// Provides a check to see if a Guarded message can be displayed based 
        /// on its internal logic. You should assign the object passed in a new
        /// Semi-Unique identifier based on its parent.
        /// 
        /// i.e.
        /// if (this.parentExpression != null)
        ///   Expression.Parent.Property = this.parentExpression
        /// </summary>
        /// <param name="obj">Identity assigned to a unique notification identifier</param>
        /// <param name="watchValue">Value to watch for a change, used in the Dictionary<object, object></param>
        /// <returns>true is message can be presented</returns>
        public static bool CanAskMessage(object obj, object watchValue = null)
        {
            lock (lockObject)
            {
                // An Identity created with alwaysAsk skips all counting and is always allowed.
                if ((obj as Identity != null) && ((Identity)obj).AskAlways)
                    return true;

                // Generate a Hash
                var hash = obj.GetHashCode();

                // We only want to know if there is a property that we are watching for
                if (watchValue != null)
                {
                    // Generate a tuple caller Type, hashcode
                    var tup = Tuple.Create(new StackFrame(1).GetMethod().DeclaringType, (object)hash);

                    // Check to see if this caller has been registered
                    if (previousValues.ContainsKey(tup))
                    {
                        // Has the value changed?
                        if (!previousValues[tup].Equals(watchValue))
                        {
                            // Allow the checker to proceed
                            SetAllowedCall(obj);

                            // Update the value
                            previousValues[tup] = watchValue;
                        }
                    }
                    else
                        previousValues.Add(tup, watchValue);
                }

                if (previousTimes.ContainsKey(hash))
                {
                    if (previousTimes[hash] > 0)
                    {
                        previousTimes[hash]--;
                        return true;
                    }
                    return false;
                }
                // The first call for a key is always allowed. With defaultMaxCalls at 1, it stores
                // 0, so later calls are refused until SetAllowedCall adds more.
                previousTimes.Add(hash, defaultMaxCalls - 1);
                return true;
            }
        }

        /// <summary>
        /// Allows scenarios where by a quantity of calls can pre-approved
        /// </summary>
        /// <param name="obj">Identity assigned to a unique GUARD identifier</param>
        /// <param name="extra_calls">Number of extra calls allowed, default 1</param>
        public static void SetAllowedCall(object obj, int extra_calls = 1)
        {
            lock (lockObject)
            {
                var hash = obj.GetHashCode();

                if (previousTimes.ContainsKey(hash))
                    previousTimes[hash] += extra_calls;
                else
                    previousTimes.Add(hash, extra_calls);
            }
        }

        // Maintains a base value for calls allowed, -1 for message suppression
        private static IDictionary<int, int> previousTimes;

        // Used to maintain a property that signals that call should be allowed (i.e property changed)
        private static IDictionary<Tuple<Type, object>, object> previousValues;

        // Used for thread safety
        private static object lockObject;

        // Default number of calls allowed
        private static int defaultMaxCalls;
    }

    /// <summary>
    /// Wraps an object so that CanAskMessage keys on that object's hash code while still being able
    /// to carry the always-ask flag.
    /// </summary>
    public sealed class Identity
    {
        public Identity(object obj, bool alwaysAsk= false)
        {
            Id = obj.GetHashCode();
            AskAlways = alwaysAsk;
        }

        public int Id { get; private set; }
        public bool AskAlways { get; private set; }

        public override int GetHashCode()
        {
            return Id;
        }
    }
}
