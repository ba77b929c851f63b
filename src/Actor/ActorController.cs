/*
 * Plays named animation clips on a model one after another and fires each clip's timed events as
 * its time passes. Event tracks are read from JSON through the provider given to Initial, which
 * must be called before any track is loaded. Tracks are sorted by time and cached for all actors.
 * PlayAnimations and StopCustom replace the queue and start the next clip, and an empty queue
 * falls back to the looping stand clip. Update advances time each frame, fires the events now due,
 * then either wraps a looping clip or moves to the next one.
 */
using System.Collections.Generic;
using System.Linq;
using Fenratro.Animation;
using Fenratro.Flow;
using Fenratro.Resource;
using Fenratro.Utility;
using Newtonsoft.Json;
using UnityEngine;

namespace Fenratro.Actor
{
    /// <summary>
    /// Plays a model's animation clips by name and fires the events of each clip's event track
    /// (Config/Effect/&lt;clip&gt;.json) as the clip reaches their times.
    /// </summary>
    public class ActorController : MonoBehaviour
    {
        public const string DefaultStand = "stand";
        /// <summary>
        /// Keyed by clip name; a null entry marks a clip with no track file, so the file is not
        /// looked for again.
        /// </summary>
        private static readonly Dictionary<string, EventTrack> tracks = new Dictionary<string, EventTrack>();
        /// <summary>
        /// Auto type names let the JSON turn each entry of the object list into a concrete event
        /// class.
        /// </summary>
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto };

        private readonly Queue<AnimationClipInfo> queue = new Queue<AnimationClipInfo>();
        private AnimationClipInfo current;
        private EventTrack track;
        private float length;
        private float time;
        /// <summary>
        /// Index of the first event of the track not yet fired in the current pass.
        /// </summary>
        private int nextEvent;
        private static IResourceProvider resource;

        public static void Initial(IResourceProvider resource)
        {
            ActorController.resource = resource;
        }

        /// <summary>
        /// The clip's track read once and kept; null when the clip has no track file.
        /// </summary>
        public static EventTrack GetEventTrackByName(string name)
        {
            if (name.IsNullOrEmpty())
                return null;
            if (!tracks.TryGetValue(name, out EventTrack eventTrack))
            {
                var text = resource.Load<TextAsset>(string.Format(GameConfig.EffectPathFormat, name));
                if (text != null)
                {
                    eventTrack = JsonConvert.DeserializeObject<EventTrack>(text.text, settings);
                    // Sorting lets FireEvents stop at the first event later than time; entries
                    // that are not EventNode count as time 0.
                    eventTrack.EventList = eventTrack.EventList.OrderBy(x => (x as EventNode)?.time ?? 0).ToList();
                }
                tracks[name] = eventTrack;
            }
            return eventTrack;
        }

        public WeaponAnimController[] WeaponAnimController { get; set; }
        public bool Move { get; set; }
        public string StandAnimation { get; protected set; } = DefaultStand;

        protected void FindWeapons()
        {
            WeaponAnimController = GetComponentsInChildren<WeaponAnimController>(true);
        }

        /// <summary>
        /// Plays the clips one after another; the last one goes back to standing unless it loops.
        /// </summary>
        public void PlayAnimations(IEnumerable<AnimationClipInfo> clips)
        {
            queue.Clear();
            foreach (var clip in clips)
                queue.Enqueue(clip);
            Debug.Log($"[Actor] {name} plays {string.Join(", ", queue.Select(x => x.ClipName))}");
            PlayNext();
        }

        /// <summary>
        /// Ends a custom clip and goes back to standing.
        /// </summary>
        public void StopCustom()
        {
            queue.Clear();
            PlayNext();
        }

        /// <summary>
        /// The clip's own length, else its event track's.
        /// </summary>
        public static float GetLength(AnimationClipInfo clip)
        {
            // For example, a clip of Length 0 whose track's Length is 2.5 gets 2.5; with no track
            // it gets 0.
            return clip.Length > 0 ? clip.Length : GetEventTrackByName(clip.ClipName)?.Length ?? 0;
        }

        private void PlayNext()
        {
            // The stand clip loops, so once anything has played the actor always has a clip.
            current = queue.Count > 0 ? queue.Dequeue() : new AnimationClipInfo { ClipName = StandAnimation, Loop = true };
            length = GetLength(current);
            time = 0;
            nextEvent = 0;
            track = GetEventTrackByName(current.ClipName);
            // Events at time 0 fire at once, before the next frame's Update.
            FireEvents();
        }

        private void Update()
        {
            if (current == null)
                return;
            time += Time.deltaTime;
            FireEvents();
            // A looping clip of length 0 or less never wraps, so its events fire only once. A
            // non-looping one of length 0 moves on in its first Update.
            if (time < length || (current.Loop && length <= 0))
                return;
            if (current.Loop)
            {
                // Subtracting keeps the overshoot: with length 1 and time 1.1, the new pass starts
                // at 0.1, and its events up to 0.1 fire right away.
                time -= length;
                nextEvent = 0;
                FireEvents();
            }
            else
            {
                PlayNext();
            }
        }

        private void FireEvents()
        {
            // Entries that are not EventNode are passed over as time 0 without firing.
            while (track != null && nextEvent < track.EventList.Count
                && ((track.EventList[nextEvent] as EventNode)?.time ?? 0) <= time)
            {
                (track.EventList[nextEvent++] as EventNode)?.Fire(this);
            }
        }
    }
}
