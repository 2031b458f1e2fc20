/*
 * Delegate type that takes an ID, a double progress value and a callback receiving a bool.
 */
using System;
namespace GooglePlayGames
{
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
