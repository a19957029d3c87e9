using log4net;
using log4net.Core;
using log4net.Repository;
using log4net.Repository.Hierarchy;
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace DorreRex
{
    public class Logging
    {
        public static readonly ILog LogData = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static string LogPath { get { return Path.GetTempPath() + "log4net"; } }

        /// <summary>
        /// The API logging function. Log the API function and all its parameters as a string.
        /// Used to log external API calls. Usually at DEBUG or INFO level.
        /// </summary>
        /// <param name="func">The input string, function name.</param>
        /// <param name="param">The input params, must be the input paramaters of the function, as an array of objects.</param>
        /// <returns>Returns the string that will be logged.</returns>
        public static string LogApi(string func, params object[] param)
        {
            string msgToLog = string.Empty;
            if (LogData.IsInfoEnabled)
            {
                msgToLog = GenMsg(func, param);
                LogData.Info(msgToLog);
            }

            // When both INFO and DEBUG are enabled the call is logged twice, and the returned
            // string is the DEBUG form with its trailing newline.
            if (LogData.IsDebugEnabled)
            {
                msgToLog = GenMsg(func, param);
                msgToLog = msgToLog + "\n";
                LogData.Debug(msgToLog);
            }

            return msgToLog;
        }

        /// <summary>
        /// The Error logging function. Log the API function and all its parameters as a string.
        /// Used to log Error function calls. Usally at FATAL level.
        /// </summary>
        /// <param name="func">The input string, function name.</param>
        /// <param name="param">The input params, must be the input paramaters of the function, as an array of objects.</param>
        /// <returns>Returns the string that will be logged.</returns>
        public static string LogError(string func, params object[] param)
        {
            string msgToLog = string.Empty;
            // The guard checks ERROR but the message is written at FATAL, so a threshold of ERROR
            // or lower lets it through.
            if (LogData.IsErrorEnabled)
            {
                msgToLog = GenMsg(func, param);
                LogData.Fatal(msgToLog);
            }

            return msgToLog;
        }

        /// <summary>
        /// Turn on logging. This will log all messages as per logLevel configured (when applying inputLogLevel) to log file.
        /// </summary>
        public static void TurnOnLogging(string logLevel)
        {
            foreach (ILoggerRepository repo in LogManager.GetAllRepositories())
            {
                // The level name must be one the repository's LevelMap knows, such as "DEBUG" or
                // "INFO"; it is looked up by string and used as both threshold and per-logger
                // level.
                repo.Threshold = repo.LevelMap[logLevel];
                // The cast to Hierarchy assumes every repository is the default hierarchy type and
                // throws InvalidCastException otherwise.
                Hierarchy h = (Hierarchy)repo;
                foreach (log4net.Core.ILogger logger in h.GetCurrentLoggers())
                {
                    ((Logger)logger).Level = h.LevelMap[logLevel];
                }
            }

            // Runs after the loop, so the default repository's root logger always ends at DEBUG
            // whatever logLevel was passed; named loggers keep the level set above.
            Hierarchy hier = (Hierarchy)LogManager.GetRepository();
            hier.Root.Level = hier.LevelMap["DEBUG"];
        }

        public static void ClearScript(string scriptToClear)
        {
            // Overwrites the named file under the temp log folder with empty text, creating it if
            // it is absent.
            File.WriteAllText(LogPath + "\\" + scriptToClear, string.Empty);
        }

        public static void AddHeader(string header)
        {
            StringBuilder msgToLog = new StringBuilder();

            if (LogData.IsDebugEnabled)
            {
                // Produces a banner, e.g. "Init" gives a line of 50 '#', then "# Init", then
                // another 50 '#'.
                msgToLog.Append('\n');
                msgToLog.Append('#', 50);
                msgToLog.Append('\n');
                msgToLog.Append('#');
                msgToLog.Append(" ");
                msgToLog.Append(header);
                msgToLog.Append('\n');
                msgToLog.Append('#', 50);
                msgToLog.Append('\n');
                LogData.Debug(msgToLog);
            }
        }

        public static void AddString(string stringToAdd)
        {
            StringBuilder msgToLog = new StringBuilder();
            if (LogData.IsDebugEnabled)
            {
                msgToLog.Append(stringToAdd);
                LogData.Debug(msgToLog);
            }
        }

        public static void LogError(string errorToLog)
        {
            StringBuilder msgToLog = new StringBuilder();

            if (LogData.IsErrorEnabled)
            {
                msgToLog.Append(errorToLog);
                LogData.Fatal(msgToLog);
            }
        }

        private static string GenMsg(string func, params object[] param)
        {
            // The 50 is only the starting capacity; the builder grows as needed.
            StringBuilder strBuild = new StringBuilder(func, 50);

            // check if no parameters are input.
            if (param == null || param.Length == 0)
            {
                strBuild.Append("()");
                return strBuild.ToString();
            }

            // populate with params
            int i = 0;
            strBuild.Append("(");
            // All but the last parameter get a separator; the last is closed with ")" below, e.g.
            // ("Tx", 1, 2) gives "Tx(1, 2)". Array parameters are followed by "," with no space.
            for (; i < param.Length - 1; i++)
            {
                // A null parameter is written as an empty value.
                if (param[i] != null && param[i].GetType().IsArray)
                {
                    strBuild.Append(ObjArrToString(param[i])).Append(",");
                }
                else
                {
                    strBuild.Append(Convert.ToString(param[i])).Append(", ");
                }
            }

            // don't suffix ',' or ' '
            if (param[i] != null && param[i].GetType().IsArray)
            {
                strBuild.Append(ObjArrToString(param[i])).Append(")");
            }
            else
            {
                strBuild.Append(Convert.ToString(param[i])).Append(")");
            }

            return strBuild.ToString();
        }

        private static string ObjArrToString(object arr)
        {
            string msg = string.Empty;
            if (arr.GetType().IsArray)
            {
                string[] strArr = ((IEnumerable)arr).Cast<object>().Select(x => x.ToString()).ToArray();

                StringBuilder strBuild = null;
                // Any array whose type name does not contain "Byte" is labelled Int16, whatever
                // its real element type.
                if (arr.GetType().ToString().Contains("Byte"))
                {
                    strBuild = new StringBuilder("Array[Byte]([", strArr.Length);
                }
                else
                {
                    strBuild = new StringBuilder("Array[System.Int16]([", strArr.Length);
                }

                if (arr != null && strArr.Length != 0)
                {
                    int i = 0;
                    for (; i < strArr.Length - 1; i++)
                    {
                        strBuild.Append(strArr[i]).Append(", ");
                    }

                    strBuild.Append(strArr[i]).Append("])");
                }
                else strBuild.Append("])");
                msg = strBuild.ToString();
            }

            return msg;
        }
    }
}
