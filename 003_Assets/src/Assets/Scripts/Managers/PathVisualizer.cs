/*
 * Draws a walking path as footstep prefabs laid along waypoint segments, and a destination marker
 * that shrinks away by itself. Footsteps are parented under one scene object and kept in _track,
 * so Visualize can replace the previous track and Devisualize can clear it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Managers
{
    public class PathVisualizer
    {
        private readonly GameObject _footstepPrefab;
        private readonly GameObject _destMarkerPrefab;
        private readonly GameObject _tracksParent;
        private readonly List<GameObject> _track = new List<GameObject>();
        private const float StepInterval = 0.5f;

        public PathVisualizer()
        {
            _tracksParent = new GameObject("TracksParent");
            _footstepPrefab = KarmaResources.Load<GameObject>(PrefabType.Footstep);
            _destMarkerPrefab = KarmaResources.Load<GameObject>(PrefabType.DestMarker);
        }

        public void SetDestinationMarker(Vector3 targetPos) {
            CoroutineStarter.StartCoroutine(DestMarkerCoroutine(targetPos));
        }
        
        
        /// <summary>
        /// Each frame, the marker's x and z scale move toward zero by Lerp with a factor of
        /// deltaTime * 5 (about 0.083 at 60 fps), while y is kept. The marker is destroyed once x
        /// reaches 0.01 or below.
        /// </summary>
        IEnumerator DestMarkerCoroutine(Vector3 targetPos) {
            var destMarker = Object.Instantiate(_destMarkerPrefab, targetPos, Quaternion.identity);
            do {
                var scaleY = destMarker.transform.localScale.y;
                var size = destMarker.transform.localScale.x;

                size = Mathf.Lerp(size, 0f, Time.deltaTime * 5);
                
                destMarker.transform.localScale = new Vector3(size, scaleY, size);

                yield return null;
            } while (destMarker.transform.localScale.x > 0.01);
            Object.Destroy(destMarker);
        }

        public void Visualize(List<Vector3> waypoints)
        {
            _track.ForEach(Object.Destroy);
            _track.Clear();

            // With fewer than two waypoints the loop does not run, so only the old track is
            // cleared.
            for (int i = 0; i < waypoints.Count - 1; i++)
            {
                var dir = (waypoints[i + 1] - waypoints[i]).normalized;
                var dist = Vector3.Distance(waypoints[i + 1], waypoints[i]);
                // One step is placed per full 0.5 m, starting 0.5 m past the segment start. For
                // example, a 1.7 m segment gets steps at 0.5, 1.0 and 1.5.
                var numSpawn = (int) (dist / StepInterval);
                for (int j = 1; j < numSpawn + 1; j++)
                {
                    var spawnPos = waypoints[i] + (dir * (StepInterval * j));
                    var footstep = Object.Instantiate(_footstepPrefab, spawnPos, Quaternion.LookRotation(dir));
                    footstep.transform.SetParent(_tracksParent.transform);
                    // After facing along the segment, each footstep is tilted 90° about X.
                    footstep.transform.localRotation *= Quaternion.Euler(90,0,0);
                    _track.Add(footstep);
                }
            }
        }

        public void Devisualize()
        {
            if (_track.Count > 0)
            {
                _track.ForEach(Object.Destroy);
                _track.Clear();
            }
        }
    }
}
