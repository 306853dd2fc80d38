/*
 * Builds player and ragdoll GameObjects from prefabs loaded through Resources. GetPlayer collects
 * the mesh names of every part on the active vehicle into m_meshNames, and BuildInstance(false)
 * then passes them to the prefab's MeshMerger. GetRagdoll takes the current player's
 * SkinnedMeshRenderer and has the ragdoll prefab's CloneSkinnedMesh copy it. m_meshNames is state
 * shared between calls: BuildInstance uses whatever GetPlayer stored last. GetRagdoll reads
 * PlayerManager.player.playerTransform, so it needs a player in the scene already.
 */
namespace Factorys
{
    using UnityEngine;
    using System.Collections.Generic;

    public class PlayerFactory
    {
        public delegate GameObject CreateFunc( int playerID );

        //-------------------------------------------------------------------------
        private string[] m_meshNames;
        private SkinnedMeshRenderer m_playerSkinnedMeshRenderer;

        //-------------------------------------------------------------------------

        public GameObject GetPlayer( int playerID )
        {
            VehicleParameter vehicleParam = PlayerManager.player.activeVehicleParams;
            DriverParameter driverParams = PlayerManager.player.driverParams;

            List<string> meshNames = new List<string>();

            // One part per part type, found by name in that type's list; for example a prefabName
            // of "A;B;;C" adds A, B and C, because empty entries are removed.
            for( int i = 0; i < Database.PartTypeCount; i++ )
            {
                string partName = vehicleParam.GetPart( i );
                Part part = Database.PartLists( i ).GetByName( partName );

                string[] prefabNames = part.prefabName.Split( new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries );

                meshNames.AddRange( prefabNames );
            }

            // Stored in a field, not passed along, because BuildInstance reads the names from
            // m_meshNames.
            m_meshNames = meshNames.ToArray();

            GameObject player = BuildInstance( false );

            ILocomotion locomotion = player.GetComponent<ILocomotion>();
            locomotion.Initialize( vehicleParam.NormalizedLocomotionParam );
            // Runs after BuildInstance, so the renderers found under the MeshMerger include the
            // merged mesh it just created.
            locomotion.SetDisableWhenRagdollMode( player.GetComponentInChildren<MeshMerger>().GetComponentsInChildren<Renderer>() );

            player.transform.position = Vector3.zero;
            player.transform.rotation = Quaternion.identity;

            return player;
        }

        //-------------------------------------------------------------------------

        public GameObject GetRagdoll( int playerID )
        {
            SkinnedMeshRenderer playerSkinnedMeshRenderer = PlayerManager.player.playerTransform.GetComponentInChildren<SkinnedMeshRenderer>();
            // If the player has no SkinnedMeshRenderer this is null, and BuildInstance takes its
            // MeshMerger branch on the ragdoll prefab with the last stored mesh names.
            GameObject ragdoll = BuildInstance( true, playerSkinnedMeshRenderer );
            RagdollPoseHelper.Initialize( PlayerManager.player.playerTransform, ragdoll.transform );

            ragdoll.transform.position = Vector3.zero;
            ragdoll.transform.rotation = Quaternion.identity;

            return ragdoll;
        }

        //-------------------------------------------------------------------------
        private GameObject BuildInstance( bool isRagdoll )
        {
            return BuildInstance( isRagdoll, null );
        }

        //-------------------------------------------------------------------------
        private GameObject BuildInstance( bool isRagdoll, SkinnedMeshRenderer playerSkinnedMeshRenderer )
        {
            // The same method serves both prefabs; only the resource path and the mesh step below
            // differ.
            GameObject original = Resources.Load<GameObject>( isRagdoll ? ResourceCollection.Players.Ragdoll : ResourceCollection.Players.Player );
            GameObject o = Object.Instantiate( original );

            // A clone is made only for a ragdoll with a source renderer; every other case merges
            // the part meshes named in m_meshNames.
            if( isRagdoll && playerSkinnedMeshRenderer != null )
            {
                CloneSkinnedMesh clone = o.GetComponentInChildren<CloneSkinnedMesh>();
                clone.CreateMesh( playerSkinnedMeshRenderer );
            }
            else
            {
                MeshMerger merger = o.GetComponentInChildren<MeshMerger>();
                merger.CreateMesh( m_meshNames );
            }

            return o;
        }
    }
}
