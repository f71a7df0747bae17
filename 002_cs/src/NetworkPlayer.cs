/*
 * Declares NetworkPlayer, which is constructed from a name and a description string.
 */
using System;

public class NetworkPlayer
{
    public  NetworkPlayer(String name, String description)
    {
    }
}
