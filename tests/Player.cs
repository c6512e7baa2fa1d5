using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays through the host as a player would
static class Player
{
    // Each piece and boss seen coming in while defending, oldest first, with its x then
    public static readonly List<(MonoBehaviour piece, float x)> seen = new List<(MonoBehaviour piece, float x)>();
    // What was still falling after the last taps
    static List<MonoBehaviour> standing = new List<MonoBehaviour>();

    // Boots to the menu, then clicks a mode button and lets the scene load
    public static void Start(string modeButton)
    {
        Scenes.Boot();
        seen.Clear();
        standing.Clear();
        Host.Run("click " + modeButton);
        Host.Run("wait 0.1");
    }

    public static List<MonoBehaviour> Falling()
    {
        return Engine.Components<MonoBehaviour>().Where(s => s is ZodiacPieceController || s is ZodiacBossPieceController).ToList();
    }

    public static void Tap(Vector3 world)
    {
        var point = Camera.main.WorldToScreenPoint(world);
        Host.Run(FormattableString.Invariant($"tap {point.x} {point.y}"));
    }

    // Taps each piece and boss every half second until the time is up or stop holds
    public static void Defend(float seconds, Func<bool> stop = null)
    {
        for (float time = 0; time < seconds; time += 0.5f)
        {
            Host.Run("wait 0.5");
            var falling = Falling();
            seen.AddRange(falling.Except(standing).OrderBy(s => s.transform.position.y).Select(s => (s, s.transform.position.x)));
            if (stop?.Invoke() == true)
            {
                return;
            }
            falling.ForEach(s => Tap(s.transform.position));
            standing = Falling();
        }
    }

    public static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<TMPro.TextMeshProUGUI>().text;
    }
}
