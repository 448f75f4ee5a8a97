using System;


namespace NeedfulThings
{
    public static class Functions
    {
        /// <summary>
        /// Raises the event with the given objects as one object array in sender
        /// (the subscribers read them back with "sender as object[]").
        /// </summary>
        /// <param name="e">Event to raise, nothing happens if no one subscribed</param>
        /// <param name="o">Objects handed to the subscribers</param>
        public static void RaiseEvent(EventHandler e, params object[] o)
        {
            EventHandler handler = e;
            if (handler != null)
            {
                handler(o, null);
            }
        }
    }
}
