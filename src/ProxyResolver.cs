/*
 * Picks the web proxy from AppConfig.Settings.bs. Ok returns null. Warning returns the system
 * default proxy carrying the current user's default network credentials. Failure builds a WebProxy
 * from settings values. Any other value, or Warning when no default proxy exists, logs a warning
 * and returns null.
 */
using System;
using System.Net;

public static class ProxyResolver {
    public static IWebProxy ResolveProxy() {
        switch (AppConfig.Settings.bs) {
        case StatusCode.Ok:
            return null;
        case StatusCode.Warning:
            IWebProxy defaultProxy = WebRequest.DefaultWebProxy;
            if (defaultProxy != null) {
                defaultProxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                return defaultProxy;
            }
            Log.Warning(StringTable.Get(43711));
            return null;
        case StatusCode.Failure:
            WebProxy customProxy = new WebProxy(AppConfig.Settings.i.h, AppConfig.Settings.j.i);
            // Credentials are attached only when this flag is set and the user-name setting is
            // non-empty; otherwise the proxy is returned without credentials.
            if (AppConfig.Settings.k.k && !String.IsNullOrEmpty(AppConfig.Settings.l.h)) {
                customProxy.Credentials = new NetworkCredential(AppConfig.Settings.l.h, AppConfig.Settings.m.h, AppConfig.Settings.n.h);
            }
            return customProxy;
        default:
            Log.Warning(StringTable.Get(43863));
            break;
        }
        return null;
    }
}
