using System;

namespace fruit_dagger
{
    /// <summary>
    /// One element of the server's "res" event: the event name, its data and its status.
    /// </summary>
    [Serializable]
    public class responce_revent_on
    {
        public object data;
        public string status;
        public string en;
    }
}
