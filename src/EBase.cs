namespace sydaVio.Observer
{
    /// <summary>
    /// The event.
    /// </summary>
    public abstract class EBase
    {
        /// <summary>
        /// Gets or sets the type of event.
        /// </summary>
        public string Type { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="EBase"/> class.
        /// </summary>
        /// <param name="type">Event type.</param>
        protected EBase(string type)
        {
            // The only assignment to Type; it is stored as given, with no null or empty check.
            Type = type;
        }
    }
}
