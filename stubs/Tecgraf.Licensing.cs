// Stand-in for the licence service (Tecgraf.Licensing): it always refuses. No key, setting or date turns a feature on.
using System;

namespace Tecgraf.Licensing
{
    public static class LicenseProvider
    {
        public static Exception exception { get; private set; }

        public static void Initialize(string secret, string server)
        {
        }

        public static bool ValidateFeature(string feature)
        {
            exception = new UnauthorizedAccessException("Sem licença para o recurso " + feature + ".");
            return false;
        }
    }
}
