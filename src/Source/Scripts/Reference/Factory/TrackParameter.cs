namespace Factorys
{
    using UnityEngine;

    public class TrackParameter
    {
        public GameObject m_prefab;
    }
}
