using System;
using System.Net;

public static class ProxyResolver {
    /// <summary>
    /// This returns null when no proxy should be set, and also for unknown modes, which are logged.
    /// </summary>
    public static IWebProxy ResolveProxy() {
        switch (AppConfig.br.bs) {
        case StatusCode.Ok:
            return null;
        case StatusCode.Warning:
            // The system proxy is used with the current user's default network credentials.
            IWebProxy defaultProxy = WebRequest.DefaultWebProxy;
            if (defaultProxy != null) {
                defaultProxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                return defaultProxy;
            }
            Log.Warning(StringTable.Get(43711));
            return null;
        case StatusCode.Failure:
            WebProxy customProxy = new WebProxy(AppConfig.br.i.h, AppConfig.br.j.i);
            // Credentials are attached only when they are enabled and a user name is given;
            // otherwise the proxy is used without any.
            if (AppConfig.br.k.k && !String.IsNullOrEmpty(AppConfig.br.l.h)) {
                customProxy.Credentials = new NetworkCredential(AppConfig.br.l.h, AppConfig.br.m.h, AppConfig.br.n.h);
            }
            return customProxy;
        default:
            Log.Warning(StringTable.Get(43863));
            break;
        }
        return null;
    }
}
