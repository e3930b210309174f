/*
 * Formats log lines and hands them to one ILogListener. Each level method forwards to Output, and
 * the one-argument forms pass an empty sender. Output builds a padded level label, an optional
 * "sender:" part and the message into one line. It passes that line to the listener along with the
 * level, the current time as a string, and the raw sender and message.
 */
namespace Irisium
{
    public class LogManager
    {
        private ILogListener listener;

        public LogManager(ILogListener listener)
        {
            this.listener = listener;
        }

        private string AddSpace(string target, int length)
        {
            // Pads with spaces up to length; strings already that long come back unchanged.
            while (target.Length < length)
            {
                target += " ";
            }
            return target;
        }

        public void Output(LogLevel level, string sender, string message)
        {
            string levelText = "", senderText = "";

            switch (level)
            {
                case LogLevel.Debug:
                    levelText = "DEBUG";
                    break;

                case LogLevel.Information:
                    levelText = "INFO";
                    break;

                case LogLevel.Warning:
                    levelText = "WARNING";
                    break;

                case LogLevel.Error:
                    levelText = "ERROR";
                    break;
            }

            // Pads every label to 8 characters so messages line up: level Error, sender "Loader"
            // and message "fail" give "ERROR    Loader: fail". A level outside the four cases
            // becomes eight spaces.
            levelText = AddSpace(levelText, 8);
            // An empty sender drops the sender part, giving "INFO     fail"; sender must not be
            // null, since its Length is read.
            if (sender.Length > 0)
            {
                senderText = " " + sender + ":";
            }

            listener.CatchLogMessage(levelText + senderText + " " + message, level, System.DateTime.Now.ToString(), sender, message);
        }

        public void Debug(string sender, string message)
        {
            Output(LogLevel.Debug, sender, message);
        }

        public void Debug(string message)
        {
            Output(LogLevel.Debug, "", message);
        }

        public void Information(string sender, string message)
        {
            Output(LogLevel.Information, sender, message);
        }

        public void Information(string message)
        {
            Output(LogLevel.Information, "", message);
        }

        public void Warning(string sender, string message)
        {
            Output(LogLevel.Warning, sender, message);
        }

        public void Warning(string message)
        {
            Output(LogLevel.Warning, "", message);
        }

        public void Error(string sender, string message)
        {
            Output(LogLevel.Error, sender, message);
        }

        public void Error(string message)
        {
            Output(LogLevel.Error, "", message);
        }
    }
}
