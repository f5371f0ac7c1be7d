/*
 * Holds a caption and a list of string values that starts empty rather than null.
 */
using System.Collections.Generic;

namespace DLL_Common
{
    public class MailCustomMsg
    {
        public string caption;
        public List<string> values = new List<string>();
    }
}
