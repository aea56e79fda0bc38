/*
 * Shared settings for conversion requests and responses: file extensions for request, response and
 * interrupt, a limit of seven server instances, a lazily built storage folder path, and enums
 * naming the request kinds and the two data set file kinds.
 */
using System;
using System.IO;

namespace mireTec.Shared.Conversion {
    public static class MessageConstants {
        public const string REQUEST_EXTENSION = ".request";
        public const string RESPONSE_EXTENSION = ".response";
        public const string INTERRUPT_EXTENSION = ".interrupt";
        public const int MAX_SERVER_INSTANCES = 7;

        /// <summary>
        /// Holds the path once it has been built; it stays null until ConversionFileStoragePath is
        /// first read.
        /// </summary>
        private static string _conversionFileStoragePath;

        public static string ConversionFileStoragePath {
            get { 
                // Built once and cached; the result always ends with a separator.
                return _conversionFileStoragePath ?? (_conversionFileStoragePath = Path.Combine(Utility.SystemStoragePath, "Conversion") + Path.DirectorySeparatorChar);
            }
        }

        public enum ConversionRequestType {
            Dvrms,
            Wmv,
            Wtv,
            Cancel,
            CancelAll
        }

        public enum DataSetFileType {
            Request,
            Response
        }
    }

    /// <summary>
    /// Carries only a message, and is internal, so only code in this assembly can create or catch
    /// it by type.
    /// </summary>
    internal class PlayOnBlockedException : Exception {
        public PlayOnBlockedException(string message) : base(message) { }
    }
}
