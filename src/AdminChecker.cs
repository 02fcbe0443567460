/*
 * Reports whether the current Windows identity belongs to the built-in Administrators role,
 * checked again on every read.
 */
using System.Security.Principal;

public static class AdminChecker {
    public static bool IsAdministrator {
        get {
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }
    }
}
