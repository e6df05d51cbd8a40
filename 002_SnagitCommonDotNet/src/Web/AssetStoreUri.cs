/*
 * Builds the HTTPS base URI of the asset store for the server environment read from registry
 * configuration, re-reading that setting on each call.
 */
using System;
using System.Collections.Generic;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.ObsaDexServerEnvironment;
using static ObsaDex.DependencyInjection.Dependency;

namespace SnagitCommonDotNet.Web
{
   public static class AssetStoreUri
   {
      public static Uri GetUri()
      {
         var builder = new UriBuilder(Uri.UriSchemeHttps, UrlMap[ServerEnvironment]);
         return builder.Uri;
      }

      private static readonly Dictionary<ServerEnvironment, string> UrlMap = new Dictionary<ServerEnvironment, string>
      {
         {ServerEnvironment.Dev, "assetstore-qa.example/#/"},
         {ServerEnvironment.Live, "assetstore.example/#/"},
         {ServerEnvironment.Stage, "assetstore-stage.example/#/"}
      };

      /// <summary>
      /// The stored integer is cast to the enum; a value without an entry in UrlMap makes GetUri
      /// throw KeyNotFoundException.
      /// </summary>
      private static ServerEnvironment ServerEnvironment => 
         (ServerEnvironment) DependencyContainer.Resolve<IRegistryConfig>().GetValue(IntItem.ServerEnvironment);
   }

}
