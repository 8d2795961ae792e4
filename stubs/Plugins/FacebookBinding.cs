// Stand-in for the native Facebook sign-in plugin, which can't be had here: never logged in; login
// and logout only write to the log.
using UnityEngine;

public static class FacebookBinding
{
    public static bool isLoggedIn()
    {
        return false;
    }

    public static void login()
    {
        Debug.Log("FacebookBinding.login");
    }

    public static void logout()
    {
        Debug.Log("FacebookBinding.logout");
    }
}
