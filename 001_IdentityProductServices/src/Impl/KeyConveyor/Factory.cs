using Identity.Product.Services.Interfaces;
using Identity.Product.Services.Model;

namespace Identity.Product.Services.Impl.KeyConveyor
{
    /// <summary>
    /// Creates key conveyors for the product services.
    /// </summary>
    internal static class Factory
	{
		/// <summary>
		/// Returns an <see cref="IKeyConveyor"/> implementation.
		/// </summary>
		/// <param name="product"><seealso cref="ProductData" />structure containing a subset of information about the
		/// product, including activation-specific product key filtering information</param>
		/// <param name="profile"><seealso cref="UserProfile" />struct containing information about the current user,
		/// including the device ID</param>
		/// <returns><see cref="IKeyConveyor" />interface obtained from a concrete implementation of that interface.</returns>
        public static IKeyConveyor GetKeyConveyor(ProductData product, UserProfile profile, IHttpClientFactory httpClientFactory)
		{
			// Return the ActivationKeyConveyor instance no matter what is passed in.
			IKeyConveyor ret = new ActivationKeyConveyor();
		    // The instance is initialized before it is returned, so callers never see a conveyor
		    // without its product, profile and client factory.
		    ret.Init(product, profile, httpClientFactory);

			return ret;
		}
	}
}
