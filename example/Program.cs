using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// dotnet run --project example -- [buildIndex] [seconds]: loads that scene (0, the splash, by
/// default), plays that many seconds in frames of 1/60 s, then prints what the screen shows.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        int buildIndex = args.Length > 0 ? int.Parse(args[0]) : 0;
        float seconds = args.Length > 1 ? float.Parse(args[1], System.Globalization.CultureInfo.InvariantCulture) : 16;

        Scenes.Register();
        Host.SceneLoaded += index => Console.WriteLine($"[{Time.time:F2}s] scene {index} loaded");
        Host.LoadScene(buildIndex);
        Host.Run(seconds);

        Console.WriteLine($"After {seconds} s, scene {UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex} shows:");
        foreach (GameObject go in Host.Objects.Where(g => g.activeInHierarchy))
        {
            Text text = go.GetComponent<Text>();
            Console.WriteLine(text != null && text.text != string.Empty ? $"  {go.name}: \"{text.text}\"" : $"  {go.name}");
        }
    }
}
