/*
 * Builds a scene with one AR camera object and thirteen image targets, one for each page in pages,
 * then turns each input line into a tracking change or a key press. Each target carries an
 * ImageTargetBehaviour, a DefaultTrackableEventHandler and a child "<page>Content" object with a
 * renderer and a box collider. The targets dictionary lets input lines find a target by its page
 * name. One frame runs before any input is read, and one runs after every line. The loop ends at
 * end of input or once Host.Quit is true.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The host's part of the AR calendar: builds the scene and runs one frame per input line; the engine prints its log.
    /// Lines: "found Name" / "lost Name" (a target's status), a key name (e.g. Escape), empty = plain frame.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Page names are both the GameObject names and the words accepted after "found" or "lost";
        /// the match is case-sensitive, so "march" is rejected.
        /// </summary>
        private static readonly string[] pages =
        {
            "Title", "January", "February", "March", "April", "May", "June",
            "July", "August", "September", "October", "November", "December"
        };

        public static void Main()
        {
            Host.Reset();
            var arCamera = new GameObject();
            arCamera.name = "ARCamera";
            arCamera.AddComponent<Camera>();
            arCamera.AddComponent<QCARBehaviour>();
            arCamera.AddComponent<ComponentFactoryStarterBehaviour>();
            arCamera.AddComponent<exit_app>();

            var targets = new Dictionary<string, TrackableBehaviour>();
            foreach (var page in pages)
            {
                var target = new GameObject();
                target.name = page;
                var trackable = target.AddComponent<ImageTargetBehaviour>();
                TrackerHost.SetName(trackable, page);
                target.AddComponent<DefaultTrackableEventHandler>();
                var content = new GameObject();
                content.name = page + "Content";
                content.transform.parent = target.transform;
                content.AddComponent<MeshRenderer>();
                content.AddComponent<BoxCollider>();
                targets[page] = trackable;
            }

            Host.Frame();
            string line;
            while (!Host.Quit && (line = Console.ReadLine()) != null)
            {
                // Repeated spaces give no empty words, so "found  March" still has two words. An
                // empty or all-space line has zero words and falls through to a plain frame.
                var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                TrackableBehaviour trackable;
                KeyCode key;
                if (words.Length == 2 && (words[0] == "found" || words[0] == "lost") && targets.TryGetValue(words[1], out trackable))
                {
                    TrackerHost.SetStatus(trackable, words[0] == "found" ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NOT_FOUND);
                }
                else if (words.Length == 1 && Enum.IsDefined(typeof(KeyCode), words[0]) && Enum.TryParse(words[0], out key))
                {
                    Host.Key(key);
                }
                else if (words.Length > 0)
                {
                    Console.Error.WriteLine("Unknown input: " + line);
                }
                // Runs for every line read, even unknown ones, so each line moves the scene on by
                // exactly one frame.
                Host.Frame();
            }
        }
    }
}
