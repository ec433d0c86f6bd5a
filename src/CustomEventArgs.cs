using System;

namespace can2bpn
{
    /// <summary>
    /// Carries a status message from SSLConfig to whoever listens to its events.
    /// </summary>
    class CustomEventArgs : EventArgs
    {
        private string message;

        public CustomEventArgs(string s)
        {
            message = s;
        }

        public string Message
        {
            get { return message; }
        }
    }
}
