using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.ExceptionServices;
using Syritia.Online.Services;

namespace Syritia.AFIntegration.DataAccess
{
    /// <summary>
    /// This class is the base for reading or writing to PLC variables. This class must be inherited.
    /// </summary>
    public class DataAccessServer : IDataAccessService2
    {
        private readonly Dictionary<string, IOnlineSubscription2> subscriptions = new Dictionary<string, IOnlineSubscription2>();
        private readonly Dictionary<int, VariableValue> variableValues = new Dictionary<int, VariableValue>();

        #region IDataAccessService2 Members

        /// <summary>
        /// A list with all variable values that were written to this communication layer.
        /// </summary>
        public Dictionary<int, VariableValue> VariableValues
        {
            get { return this.variableValues; }
        }

        /// <summary>
        /// Applies the values otherwise the data cannot be read later.
        /// This method must be implemented by inherited services.
        /// </summary>
        /// <param name="overwriteValues">A list of symbols with new values.</param>
        public virtual void OverwriteVariableValues(IList<VariableValue> overwriteValues)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// This method is not implemented.
        /// </summary>
        /// <param name="onlineItems"></param>
        public virtual void CreateVariableGroup(IList<IOnlineItem> onlineItems)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Raise an event, that the values from VariableValues are changed in polling thread.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
        public void RaiseSubscriptionNotification()
        {
            // Each subscription is assumed to be an OnlineSubscription; one created elsewhere with
            // another type would make the cast throw here.
            foreach (var subscription in this.Subscriptions.Values)
            {
                var dataAccessSubscription = (OnlineSubscription)subscription;
                dataAccessSubscription.RaiseNotification();
            }
        }

        /// <summary>
        /// Reading is never supported through this service; values written are kept in
        /// VariableValues instead.
        /// </summary>
        public IAsyncResult BeginReadVariables(String[] items, AsyncCallback callback, Object state)
        {
            throw new NotSupportedException();
        }

        public IAsyncResult BeginReadVariables(String[] items, AsyncCallback callback, Object state, bool rawData)
        {
            throw new NotSupportedException();
        }

        public IOnlineValue[] EndReadVariables(IAsyncResult asyncResult)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// A new task with the given values is started.
        /// </summary>
        /// <param name="items">The list of symbols.</param>
        /// <param name="values">The list of values.</param>
        /// <param name="callback">A function to write the values.</param>
        /// <param name="state">The state of the value.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public IAsyncResult BeginWriteVariables(String[] items, Object[] values, AsyncCallback callback, Object state)
        {
            // All arguments are checked before anything is written, so a bad array leaves the
            // stored values untouched.
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            foreach (var item in items)
            {
                if (String.IsNullOrEmpty(item))
                {
                    throw new ArgumentException("One or more array items are 'null' or Empty", "items");
                }
            }

            if (values == null)
            {
                throw new ArgumentNullException("values");
            }

            foreach (var value in values)
            {
                if (value == null)
                {
                    throw new ArgumentException("One or more array items are 'null'", "values");
                }
            }

            // Items and values are paired by index, so the arrays must have equal length; an empty
            // pair of arrays passes and writes an empty list.
            if (items.Length != values.Length)
            {
                throw new ArgumentException("The count of items and values must be equal", "values");
            }

            // Any failure inside OverwriteVariableValues, including the base
            // NotImplementedException, is kept in the result and thrown by EndWriteVariables.
            Exception error = null;
            try
            {
                // Create list with VariableValue objects and overwrite this values in PlcDebugger
                var itemList = new List<VariableValue>(items.Length);
                for (var index = 0; index < items.Length; index++)
                {
                    itemList.Add(new VariableValue(values[index], items[index]));
                }

                // The base implementation throws, so writes only take effect in a derived class
                // that overrides this method.
                this.OverwriteVariableValues(itemList);
            }
            catch (Exception ex)
            {
                error = ex;
            }

            // The write has already completed by this point, so the result is completed and the
            // callback is invoked at once.
            var asyncResult = new AsyncResult(state, error);
            if (callback != null)
            {
                callback(asyncResult);
            }

            return asyncResult;
        }

        public IAsyncResult BeginWriteVariables(String[] items, Object[] values, AsyncCallback callback, Object state, bool rawData)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The write finished in BeginWriteVariables; its failure is thrown here.
        /// </summary>
        public void EndWriteVariables(IAsyncResult asyncResult)
        {
            if (asyncResult == null)
            {
                throw new ArgumentNullException("asyncResult");
            }

            var result = asyncResult as AsyncResult;
            if (result != null && result.Error != null)
            {
                ExceptionDispatchInfo.Capture(result.Error).Throw();
            }
        }

        public void SetInstancePathMapper(IInstancePathMapper mapper)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Inherited classes overwrite this method to return appropriate subscriptions.
        /// </summary>
        /// <param name="name">The name of the subscription.</param>
        /// <returns>A new subscription.</returns>        
        public virtual IOnlineSubscription2 CreateSubscription(String name)
        {
            // A null name gets ArgumentNullException and an empty name ArgumentException, so
            // callers can tell the two cases apart.
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            if (String.IsNullOrEmpty(name))
            {
                throw new ArgumentException("Invalid name for the subscription.");
            }

            // Names are unique keys; adding a duplicate would otherwise throw from the dictionary
            // without this message.
            if (this.subscriptions.ContainsKey(name))
            {
                throw new ArgumentException("A subscription with that name has already been added.");
            }

            var subscription = new OnlineSubscription(this, name);
            this.subscriptions.Add(name, subscription);

            return subscription;
        }

        public IDictionary<String, IOnlineSubscription2> Subscriptions
        {
            get { return this.subscriptions; }
        }

        #endregion  // IDataAccessService2 Members

        #region protected Methods

        /// <summary>
        /// Returns an empty string when the value cannot be parsed as an invariant-culture number.
        /// </summary>
        protected static string ConvertAnalogDecimalToString(string dataTypePrefix, string decimalValue)
        {
            if (string.IsNullOrEmpty(dataTypePrefix))
            {
                throw new ArgumentException("String value is null or empty", "dataTypePrefix");
            }

            if (string.IsNullOrEmpty(decimalValue))
            {
                throw new ArgumentException("String value is null or empty", "decimalValue");
            }

            var value = string.Empty;
            double convertedValue;
            if (double.TryParse(decimalValue, NumberStyles.Float, CultureInfo.InvariantCulture, out convertedValue))
            {
                // Calculate the needed value as percentage value.
                convertedValue /= 40.96;
                // Negative results are pushed 0.004 further from zero before rounding, for example
                // -12.345 becomes -12.349 and then rounds to -12.35.
                if (convertedValue < 0.0)
                {
                    convertedValue -= 0.004;
                }

                // Math.Round uses banker's rounding here, so an exact .xx5 rounds to the even
                // digit.
                convertedValue = Math.Round(convertedValue, 2);

                var percent = string.Format(CultureInfo.InvariantCulture, "{0,7:F2}%", convertedValue);
                // The format pads to width 7, and Trim removes that padding again before the
                // prefix is added.
                value = dataTypePrefix + "#" + percent.Trim();
            }

            return value;
        }

        #endregion  // protected Methods

    }   // class DataAccessServer

}   // namespace Syritia.AFIntegration.DataAccess
