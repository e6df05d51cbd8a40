/*
 * Holds a client identifier, secret and scopes; Scopes has no setter, so callers fill the list it
 * returns instead of replacing it.
 */
using System.Collections.Generic;


namespace Identity.Product.Services.Model
{
    public class OAuth2Credentials
    {
        public string ClientIdentifier { get; set; }

        public string ClientSecretKey { get; set; }

        private readonly IList<string> _scopes = new List<string>();
        
		public IList<string> Scopes { get { return _scopes; } }
    }
}
