using System;

public class ServerConstants
{
    public enum ResponceStatusCodes
    {
        Success, NotEnoughEnergy, ConnectionFailed
    }

    // The game server; GAME_SERVER_URL points it elsewhere, by default at this machine.
    public static string URL = Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://127.0.0.1:8765/";
}
