/*
 * Builds one shared configuration on first use from appsettings.json in the base directory; the
 * file must exist.
 */
using System;
using Microsoft.Extensions.Configuration;

namespace Utils
{
    public static class AppSettingsHelper
    {
        public static IConfiguration Configuration { get; } = new ConfigurationBuilder()
            .SetBasePath(AppContext.BaseDirectory)
            .AddJsonFile("appsettings.json")
            .Build();
    }
}
