/*
 * Holds an account's UID, token and password as public strings.
 */
using UnityEngine;

public class AccountInfo
{
    public string strUID;
    public string strToken;
    public string strPassword;
}
