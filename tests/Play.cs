/*
 * Gives every test a fresh game. A snapshot of the game assembly's writable static fields is taken
 * once. Each test's constructor then silences the console, resets the engine, writes those values
 * back, empties the service logs and billing state, and starts the host so the menu loads.
 * Subclasses drive play through Do, which feeds text commands to the host, and find objects by
 * name with Active. Test parallelization is off for the assembly because every test shares this
 * one engine and its static state.
 */
using System;
using System.IO;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test starts the game afresh, as a player would: the engine, the saved values and the
    /// game's statics back to how a new run finds them, then the menu loads.
    /// </summary>
    public abstract class Play
    {
        /// <summary>
        /// Filled by the type initializer before the first constructor reads it, so it holds the
        /// statics as the assembly first set them.
        /// </summary>
        static readonly (FieldInfo field, object value)[] statics = Snapshot();

        static (FieldInfo, object)[] Snapshot()
        {
            var list = new System.Collections.Generic.List<(FieldInfo, object)>();
            foreach (Type t in typeof(Constants).Assembly.GetTypes())
            {
                // Static fields of open generic types can't be read through reflection, so those
                // types are skipped.
                if (t.ContainsGenericParameters)
                {
                    continue;
                }
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    // Only fields that are neither const nor readonly are recorded and later
                    // written back. For a reference type the reference is what is stored, so an
                    // object changed in place keeps its changes when restored.
                    if (!f.IsLiteral && !f.IsInitOnly)
                    {
                        list.Add((f, f.GetValue(null)));
                    }
                }
            }
            return list.ToArray();
        }

        protected Play()
        {
            // Output is discarded unless a test swaps in its own writer, as the leaderboard test
            // does.
            Console.SetOut(TextWriter.Null);
            Engine.Reset();
            foreach ((FieldInfo field, object value) in statics)
            {
                // Restored after the engine reset and before the host starts, so the menu's
                // start-up code sees first-run values.
                field.SetValue(null, value);
            }
            GA.Log.Clear();
            GoogleMobileAds.Api.BannerView.Log.Clear();
            GoogleMobileAds.Api.InterstitialAd.Log.Clear();
            Upsight.Log.Clear();
            TapjoyPlugin.Log.Clear();
            Tapstream.Log.Clear();
            GoogleIAB.Log.Clear();
            GoogleIAB.pending.Clear();
            // Without this, a payment armed by one test would carry into the next.
            GoogleIAB.payNext = false;
            Host.Start();
        }

        /// <summary>Runs the commands in order; returns what the last one showed.</summary>
        protected static string Do(params string[] commands)
        {
            // With no commands, the result is the empty string.
            string shown = string.Empty;
            foreach (string command in commands)
            {
                shown = Host.Execute(command);
            }
            return shown;
        }

        protected static GameObject Active(string name)
        {
            return GameObject.Find(name);
        }

        protected static void NoExceptions()
        {
            // The failure message lists each exception the engine recorded, one per line.
            Assert.True(Engine.Exceptions.Count == 0, string.Join(Environment.NewLine, Engine.Exceptions));
        }
    }
}
