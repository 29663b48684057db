/*
 * Four shared static Action fields, none taking arguments, for code to subscribe to and raise.
 */
using System;

public static class PlayerEvents
{
    public static Action OnPlayerStatsChanged;
    public static Action OnPlayerAttacked;
    public static Action OnDataLeakClicked;
    public static Action OnDeath;
}
