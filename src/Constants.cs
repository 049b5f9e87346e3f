using System;

namespace Aloe
{
    public static class Constants
    {
        /// <summary>
        /// The service score of an exact match without tags: a perfect 100, so no penalty.
        /// </summary>
        public const string Perfect100Penalty = "100";

        /// <summary>
        /// The translation memory service's base address: ALOE_TM_SERVICE_URL, or the service's own.
        /// </summary>
        public static string TmServiceUrl
        {
            get { return Environment.GetEnvironmentVariable("ALOE_TM_SERVICE_URL") ?? "https://tm-service.example/code-framework/src/main/aloe/studiotm/"; }
        }
    }
}
