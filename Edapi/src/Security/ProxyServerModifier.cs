/*
 * Request modifier that sends each request it modifies through a proxy. The constructor stores
 * host, port and credentials and builds the WebProxy once through DoFullRebuild; ModifyRequest
 * then assigns that same instance to every request.
 */
using System;
using System.Net;
using Edapi.Credentials;
using System.Diagnostics;

namespace Edapi.Security
{
    #region ProxyServerModifier
    public class ProxyServerModifier: AbstractRequestModifier
    {
        private string _password;
        private string _proxyHost;
        private int _proxyPort;
        private string _username;
        private WebProxy _proxy = new WebProxy();

        public ProxyServerModifier(string proxyHost, int proxyPort, string username, string password)
        {
            ProxyHost = proxyHost;
            ProxyPort = proxyPort;
            Username = username;
            Password = password;
            DoFullRebuild();
        }

        /// <summary>
        /// Changing ProxyHost, ProxyPort, Username or Password doesn't touch the proxy until
        /// DoFullRebuild runs again.
        /// </summary>
        public string ProxyHost
        {
            get
            {
                 return _proxyHost;
            }set
            {
                _proxyHost = value;
            }
        }

        public int ProxyPort
        {
            get
            {
                 return _proxyPort;
            }set
            {
                _proxyPort = value;
            }
        }

        public  string Username
        {
            get
            {
                 return _username;
            }set
            {
                _username = value;
            }
        }

        public  string Password
        {
            get
            {
                 return _password;
            }set
            {
                _password = value;
            }
        }

        /// <summary>
        /// A proxy set here is replaced by the next DoFullRebuild.
        /// </summary>
        public WebProxy Proxy
        {
            get
            {
                 return _proxy;
            }set
            {
                _proxy = value;
            }
        }

        public void DoFullRebuild()
        {
            if (_proxyHost=="")//No proxy specified
            {
                _proxy = WebProxy.GetDefaultProxy();
                return;
            }
            _proxy = new WebProxy();
            Uri newUri = new Uri("http://"+_proxyHost + ":" + _proxyPort);
            _proxy.Address = newUri;
            _proxy.Credentials = new NetworkCredential(_username, _password);
        }
        public override void ModifyRequest(WebRequest request)
        {
            Trace.WriteLine("Altering proxy server");
            // This replaces any proxy set before, such as HttpResumeableDownload's Proxy, which
            // that class assigns before calling ModifyRequest.
            request.Proxy = _proxy;
        }
    }
    #endregion
}
