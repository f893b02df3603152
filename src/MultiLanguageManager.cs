namespace FrameworkCommon
{
    using System.Collections;

    /// <summary>
    /// A delegate for the handle of changing language.
    /// </summary>
    /// <param name="sender">Sends the object where the event handler is attached.</param>
    /// <param name="hashtable">Language related as a part of key-value pairs.</param>
    public delegate void MultiLanguageHashtableEventHandler(object sender, Hashtable hashtable);
}
