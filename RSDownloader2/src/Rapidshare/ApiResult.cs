/*
 * Turns newline-separated name=value lines into a dictionary of strings.
 */
using System;
using System.Collections.Generic;
using Edapi.Credentials;

namespace RSDownloader2.Rapidshare
{
    public class ApiResult : Dictionary<string, string>
    {
        public ApiResult(string resultString)
        {
            if (!String.IsNullOrEmpty(resultString))
            {
                foreach (string s in resultString.Split('\n'))
                {
                    try
                    {
                        // A line lacking '=' makes Substring throw, and the empty catch skips that
                        // line; a repeated name keeps its last value, so "a=1\na=2" gives a=2.
                        string name = s.Substring(0, s.IndexOf('='));
                        string value = s.Substring(s.IndexOf('=') + 1);
                        this[name] = value;
                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }
    }
}
