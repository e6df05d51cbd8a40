/*
 * Exception with no added message or data; its only constructor takes no arguments.
 */
using System;

namespace SnagitCommonDotNet.Outputs
{
    [Serializable]
    class InvalidPluginException : Exception
    {
        public InvalidPluginException()
        {
        }
    }
}
