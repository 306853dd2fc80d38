/*
 * Instantiates the prefab referenced by a TrackParameter as a new track object.
 */
namespace Factorys
{
    using UnityEngine;

    public class TrackFactory
    {
        public delegate GameObject CreateFunc( TrackParameter trackParams );

        //-------------------------------------------------------------------------

        public GameObject GetTrack( TrackParameter trackParams )
        {
            GameObject track = Object.Instantiate( trackParams.m_prefab );
            // Instantiate appends "(Clone)" to the name; removing it keeps the prefab's name on
            // the track.
            track.name = track.name.Replace( "(Clone)", string.Empty );

            return track;
        }
    }
}
