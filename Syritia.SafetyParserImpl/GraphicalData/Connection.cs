namespace Syritia.SafetyParserImpl.GraphicalData
{
    using System;
    using Syritia.Utilities;

    /// <summary>
    /// Save the data in a graphical data file for a connection
    /// </summary>
    internal struct Connection
    {
        /// <summary>
        /// Starting point
        /// </summary>
        public uint from;

        /// <summary>
        /// End Point
        /// </summary>
        public uint to;

        /// <summary>
        /// Initializes a new instance of the Connection class
        /// </summary>
        /// <param name="from">Starting point</param>
        /// <param name="to">End point</param>
        public Connection(uint from, uint to)
        {
            this.from = from;
            this.to = to;
        }

        /// <summary>
        /// Calculates the crc properties in this object
        /// </summary>
        /// <param name="utility">An Utility object reference</param>
        public void CalculateCrc(IUtility utility)
        {
            if (utility == null)
            {
                throw new ArgumentNullException("utility");
            }

            utility.CalculateCrc32FromUInt(this.from);
            utility.CalculateCrc32FromUInt(this.to);
        }
    }
}
