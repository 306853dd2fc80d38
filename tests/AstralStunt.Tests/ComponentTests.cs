/*
 * Builds small scenes in code, from rigs of up to three chained bones and meshes with predictable
 * vertices, triangles and bone weights, and checks the game's mesh merging, constraints, ragdoll
 * mapping, ground, wind, curve and sandbox components against numbers worked out by hand. Each
 * test calls Host.Reset first, then drives updates and physics with Host.Frame and Host.Wait.
 * Private fields are written through GameRun.Set before the first frame, as a scene's data would
 * write them. Results are read back through public members, GameRun.Internal and the lines the
 * components print to Host.Log.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using Xunit;

namespace AstralStunt.Tests
{
	// the mesh and rig utilities and the sandbox components, each on a GameObject of a plain world as a scene would hold it,
	// its serialized fields set as the scene's data would set them
	public class ComponentTests
	{
		// the bones Hips, Hips/Spine, Hips/Spine/Head below root, as many as asked
		static Transform[] Rig(Transform root, int count)
		{
			// Count must be at most three, the length of names; each bone sits 0.5 up from its
			// parent, so under a root at the origin Head ends at y 1.5.
			string[] names = { "Hips", "Spine", "Head" };
			var bones = new Transform[count];
			for (int i = 0; i < count; i++)
			{
				bones[i] = new GameObject(names[i]).transform;
				// With false the new bone keeps its identity local transform and so takes on its
				// parent's pose.
				bones[i].SetParent(i == 0 ? root : bones[i - 1], false);
				bones[i].localPosition = new Vector3(0f, 0.5f, 0f);
			}
			return bones;
		}

		static Mesh NewMesh(string name, int vertices, int triangles, int bones)
		{
			var mesh = new Mesh();
			mesh.name = name;
			// Vertex i sits at (i, i % 2, 0): three vertices give (0,0,0), (1,1,0), (2,0,0).
			mesh.vertices = Enumerable.Range(0, vertices).Select(i => new Vector3(i, i % 2, 0f)).ToArray();
			// Triangle indices cycle through the vertices, so 4 vertices and 2 triangles give
			// 0,1,2,3,0,1; vertices must be above zero whenever triangles is.
			mesh.triangles = Enumerable.Range(0, triangles * 3).Select(i => i % vertices).ToArray();
			// Each vertex is weighted fully to one bone, cycling, so 3 vertices over 2 bones give
			// bone indices 0,1,0; bones must be above zero.
			mesh.boneWeights = Enumerable.Range(0, vertices).Select(i => new BoneWeight { boneIndex0 = i % bones, weight0 = 1f }).ToArray();
			// Bind poses are left as zero matrices; only their count, one per bone, is set.
			mesh.bindposes = new Matrix4x4[bones];
			return mesh;
		}

		// a skinned part below parent, its vertices weighted to its bones in turn
		static SkinnedMeshRenderer Part(string name, Transform parent, Transform[] bones, int vertices, int triangles)
		{
			var go = new GameObject(name);
			go.transform.SetParent(parent, false);
			var part = go.AddComponent<SkinnedMeshRenderer>();
			part.sharedMesh = NewMesh(name, vertices, triangles, bones.Length);
			part.bones = bones;
			part.rootBone = bones[0];
			return part;
		}

		static SkinnedMeshRenderer Merged(GameObject owner)
		{
			// All three builders tested here put their result on a child named mergedMesh.
			return owner.transform.Find("mergedMesh").GetComponent<SkinnedMeshRenderer>();
		}

		static int[] BoneIndices(Mesh mesh)
		{
			// Only the first index is read, because NewMesh gives each vertex a single full
			// weight.
			return mesh.boneWeights.Select(w => w.boneIndex0).ToArray();
		}

		[Fact]
		public void MeshMergersJoinPartsOntoTheirOwnBonesFoundByName()
		{
			Host.Reset();
			Transform rider = new GameObject("Rider").transform;
			Transform[] riderBones = Rig(rider, 3);
			Transform parts = new GameObject("Parts").transform;
			SkinnedMeshRenderer body = Part("body", parts, new[] { riderBones[0], riderBones[1] }, 3, 1);
			SkinnedMeshRenderer helmet = Part("helmet", parts, new[] { riderBones[1], riderBones[2] }, 4, 2);
			// Only the body gets normals, so the merged mesh's first three normals can be checked
			// against the body's.
			body.sharedMesh.normals = new[] { Vector3.up, Vector3.up, Vector3.up };

			var bike = new GameObject("Bike");
			Transform[] bikeBones = Rig(bike.transform, 3);
			var merger = bike.AddComponent<MeshMerger>();
			// The body is the base part and is merged without being named; the names passed to
			// CreateMesh are looked up under m_meshGroup.
			GameRun.Set(merger, "m_basePartMeshes", new[] { body });
			GameRun.Set(merger, "m_meshGroup", parts);
			// " helmet " is still found despite its spaces, while "wheel" is not under Parts, so
			// it is logged as an exception and the merge goes on without it.
			merger.CreateMesh(new[] { " helmet ", "wheel" });
			Assert.Contains("Exception: NullReferenceException: Invalid mesh name 'wheel'.", Host.Log);
			SkinnedMeshRenderer merged = Merged(bike);
			Assert.Equal("MergedMesh", merged.sharedMesh.name);
			// 3 body vertices plus 4 helmet vertices; the helmet's triangles 0,1,2,3,0,1 are
			// shifted by the body's 3 to become 3,4,5,6,3,4.
			Assert.Equal(7, merged.sharedMesh.vertexCount);
			Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6, 3, 4 }, merged.sharedMesh.triangles);
			Assert.Equal(bikeBones, merged.bones);
			// Bones are matched by name to the bike's own rig: the helmet's Spine and Head,
			// indices 0 and 1 in its own list, become 1 and 2, giving 1,2,1,2 after the body's
			// 0,1,0.
			Assert.Equal(new[] { 0, 1, 0, 1, 2, 1, 2 }, BoneIndices(merged.sharedMesh));
			Assert.Equal(body.sharedMesh.normals, merged.sharedMesh.normals.Take(3));
			Assert.Same(bikeBones[0], merged.rootBone);

			// the ragdoll has no head: that bone is left empty and said
			var ragdoll = new GameObject("Ragdoll");
			Transform[] ragdollBones = Rig(ragdoll.transform, 2);
			// The clone reuses the merged mesh and looks up Hips, Spine and Head by name under the
			// ragdoll; the two-bone rig has no Head, so that slot stays null.
			ragdoll.AddComponent<CloneSkinnedMesh>().CreateMesh(merged);
			SkinnedMeshRenderer clone = Merged(ragdoll);
			Assert.Same(merged.sharedMesh, clone.sharedMesh);
			Assert.Equal(new[] { ragdollBones[0], ragdollBones[1], null }, clone.bones);
			Assert.Contains(Host.Log, line => line.StartsWith("Error: ") && line.EndsWith("Bone not found by name: Head"));

			var test = new GameObject("RigTest");
			Transform[] testBones = Rig(test.transform, 3);
			test.AddComponent<Animator>();
			// The helmet is listed first, so bones are collected in order of first use: Spine and
			// Head, then the body's Hips; the body's 0,1,0 (Hips, Spine, Hips) therefore becomes
			// 2,0,2.
			GameRun.Set(test.AddComponent<RiggedMeshCreatorTest>(), "m_partMeshes", new[] { helmet, body });
			Host.Frame();
			Mesh created = Merged(test).sharedMesh;
			Assert.Equal(new[] { testBones[1], testBones[2], testBones[0] }, Merged(test).bones);
			Assert.Equal(new[] { 0, 1, 0, 1, 2, 0, 2 }, BoneIndices(created));
			Assert.Equal(new[] { "Found bone: Spine", "Found bone: Head", "Found bone: Hips" }, Host.Log.Where(l => l.StartsWith("Found bone")));
		}

		[Fact]
		public void ConstraintsCopyTheirDriversPositionAndChosenRotationAxes()
		{
			Host.Reset();
			Transform driver = new GameObject("Bike").transform;
			driver.position = new Vector3(1f, 2f, 3f);
			driver.rotation = Quaternion.Euler(30f, 45f, 60f);
			var arrow = new GameObject("Arrow").AddComponent<ParentConstraint>();
			// Of the four flags only the third is set, and of the driver's Euler angles (30, 45,
			// 60) only the 45 degrees about y are kept; the position is copied whole.
			arrow.SetDriver(driver, false, false, true, false);
			var follower = new GameObject("Follower");
			follower.transform.position = new Vector3(0f, 1f, 0f);
			follower.transform.rotation = Quaternion.Euler(0f, 10f, 0f);
			var point = follower.AddComponent<PointConstraint>();
			// The driver is found by this name, and no object is called Target during the first
			// frame.
			GameRun.Set(point, "m_driverName", "Target");
			GameRun.Set(point, "m_keepInitialOffset", true);
			Host.Frame();
			Assert.Equal(new Vector3(1f, 2f, 3f), arrow.transform.position);
			Vector3 euler = arrow.transform.eulerAngles;
			Assert.Equal(0f, euler.x, 3);
			Assert.Equal(45f, euler.y, 3);
			Assert.Equal(0f, euler.z, 3);

			// found by name once it is there; the offset from then on kept, the rotation left alone
			Transform target = new GameObject("Target").transform;
			target.position = new Vector3(5f, 0f, 0f);
			// On this frame Target is found at (5, 0, 0) and the offset (-5, 1, 0) to the follower
			// is kept; when Target then moves to x 7, the follower lands at 7 - 5 = 2.
			Host.Frame();
			target.position = new Vector3(7f, 0f, 0f);
			Host.Frame();
			Assert.Equal(new Vector3(2f, 1f, 0f), follower.transform.position);
			Assert.Equal(10f, follower.transform.eulerAngles.y, 3);
		}

		[Fact]
		public void RagdollPoseHelperMapsEachRagdollBodyToTheRidersBoneForTheRagdollsPoses()
		{
			Host.Reset();
			Transform rider = new GameObject("Rider").transform;
			// With the rider at (4, 0, 0) its bones stand at y 0.5, 1 and 1.5 above x 4, away from
			// the prefab's own layout.
			rider.position = new Vector3(4f, 0f, 0f);
			Transform[] bones = Rig(rider, 3);
			GameObject ragdoll = Object.Instantiate(Resources.Load<GameObject>("Prefabs/RagDoll"));
			// Pairs Hips_body, Spine_body and Head_body with the rider's Hips, Spine and Head.
			RagdollPoseHelper.Initialize(rider, ragdoll.transform);
			Transform[] bodies = { ragdoll.transform.Find("Bodies/Hips_body"), ragdoll.transform.Find("Bodies/Spine_body"), ragdoll.transform.Find("Bodies/Head_body") };
			Assert.Equal(bones, bodies.Select(RagdollPoseHelper.GetSourceJoint));

			var control = ragdoll.GetComponent<RagdollControll>();
			control.ApplyVelocity(new Vector3(0f, 0f, 3f));
			Assert.All(bodies, b => Assert.Equal(new Vector3(0f, 0f, 3f), b.GetComponent<Rigidbody>().velocity));
			// Matching the pose puts each body on its bone to within 1e-5 and clears the
			// velocities set just before.
			control.MatchSourceRigPose();
			Assert.All(bodies.Zip(bones), p => Assert.True((p.First.position - p.Second.position).magnitude < 1e-5f));
			Assert.All(bodies, b => Assert.Equal(Vector3.zero, b.GetComponent<Rigidbody>().velocity));
			control.ResetToDefaultPose();
			// Spine_body's local position comes from the prefab's default pose, not from the
			// rider's 0.5 spacing.
			Assert.Equal(new Vector3(0f, 1.3f, 0f), bodies[1].localPosition);
		}

		[Fact]
		public void GroundHelpersShadeUnderARoofFindPointsInsideTheAreaAndBlowTheWind()
		{
			Host.Reset();
			// LayerMask is a struct, so it is boxed first: GameRun.Set writes m_mask into that
			// box, and the unboxed copy below keeps the value. Bit 1 selects layer 0, which new
			// objects are on.
			object mask = new LayerMask();
			GameRun.Set(mask, "m_mask", 1);
			VertexAmbientOcclusion ao = VertexAmbientOcclusion.GetVertexAOCreator(10f, 1.5f, 0.9f, new Gradient(), (LayerMask)mask);
			// With nothing overhead the point is unshaded and reads full white.
			Assert.Equal(new Color32(255, 255, 255, 255), ao.GetAO(Vector3.zero, false));
			var roof = new GameObject("Roof");
			roof.AddComponent<BoxCollider>();
			roof.transform.position = new Vector3(0f, 3f, 0f);
			roof.transform.localScale = new Vector3(100f, 1f, 100f);
			// Under the 100 by 100 roof 3 m up, the same point reads 26 grey; passing true as the
			// second argument gives white again.
			Assert.Equal(new Color32(26, 26, 26, 255), ao.GetAO(Vector3.zero, false));
			Assert.Equal(new Color32(255, 255, 255, 255), ao.GetAO(Vector3.zero, true));

			// a box 4 m long across the world's z at x = 10
			var area = new GameObject("Area");
			area.AddComponent<BoxCollider>();
			area.transform.position = new Vector3(10f, 0f, 0f);
			area.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
			// The unit box, scaled by 4 along its local x and turned 90 degrees about y, runs from
			// z -2 to 2 and from x 9.5 to 10.5, so (10, 0, 1.5) is inside and (11.5, 0, 0) lies 1
			// m past its side.
			area.transform.localScale = new Vector3(4f, 1f, 1f);
			var include = area.AddComponent<LowPolyIncludeArea>();
			include.UpdateLocals();
			Assert.True(include.IsPointInside(new Vector3(10f, 0f, 1.5f)));
			Assert.False(include.IsPointInside(new Vector3(11.5f, 0f, 0f)));

			// With the direction set to 90 before the first update, half a second later x and z
			// are each about 0.5 and y and w about 0.
			GameRun.Set(new GameObject("Wind").AddComponent<WindArea>(), "m_windDirection", 90f);
			Host.Wait(0.5f);
			Vector4 wind = WindArea.CurrentWind;
			Assert.InRange(wind.x, 0.4f, 0.6f);
			Assert.InRange(wind.y, -0.1f, 0.1f);
			Assert.InRange(wind.z, 0.4f, 0.6f);
			Assert.InRange(wind.w, -0.1f, 0.1f);
			var globals = (Dictionary<int, Vector4>)typeof(Shader).GetField("s_globals", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
			Assert.Equal(wind, globals[Shader.PropertyToID("_Wind")]);
			Host.Wait(1f);
			Assert.NotEqual(wind, WindArea.CurrentWind);
		}

		[Fact]
		public void CurveTestMakesTheLocomotionCurvesFromItsSlidersAndInitializesTheLocomotion()
		{
			Host.Reset();
			var bike = new GameObject("Bike");
			// The object is inactive while the components are added, so they wake only at
			// SetActive(true) below, after the sliders are set.
			bike.SetActive(false);
			var locomotion = bike.AddComponent<Locomotion3D>();
			var test = bike.AddComponent<CurveTest>();
			test.speed = 1f;
			test.acceleration = 0.5f;
			test.handling = 1f;
			bike.SetActive(true);
			Assert.Equal(42f, test.curveAcceleration.Evaluate(0f), 3);
			Assert.Equal(0f, test.curveAcceleration.Evaluate(15f), 3);
			Assert.Equal(70f, test.curveSteer.Evaluate(0f), 3);
			Assert.Equal(30f, test.curveSteer.Evaluate(17.25f), 3);
			Assert.Equal(0.5f, test.curveBraking.Evaluate(0f), 3);
			Assert.Equal(6.5f, test.curveBraking.Evaluate(15f), 3);
			Assert.Equal(0.998f, test.curveSlideDrag.Evaluate(0f), 3);
			Assert.Equal(0.85f, test.curveSlideDrag.Evaluate(15f), 3);
			Assert.NotNull(GameRun.Internal(locomotion, "m_accelerationCurve"));

			// enabled again, it hands the sliders to the locomotion again
			bike.SetActive(false);
			test.speed = 0f;
			bike.SetActive(true);
			Assert.Equal(6f, (float)GameRun.Internal(locomotion, "m_maxSpeed"), 3);
		}

		[Fact]
		public void SandboxImpactsMoveTheBodyIntoTheWallLogTheContactNormalAndComputeTheImpact()
		{
			Host.Reset();
			var wall = new GameObject("Wall");
			wall.AddComponent<BoxCollider>();
			// The wall spans z 1.5 to 2.5; the unit body starts at the origin with its front face
			// at z 0.5.
			wall.transform.position = new Vector3(0f, 0f, 2f);
			wall.transform.localScale = new Vector3(10f, 10f, 1f);
			var body = new GameObject("Body");
			body.AddComponent<Rigidbody>();
			body.AddComponent<BoxCollider>();
			body.AddComponent<TestImpact>();
			body.AddComponent<CheckNormalOnCollision>();
			body.AddComponent<ImpactAnalyse>();
			Host.Wait(0.25f);
			// At 2 per second the body is at z 0.5 after 0.25 s, its front face at 1.0 and still
			// short of the wall, so nothing is logged; it touches at 0.5 s, and the normal (0, 0,
			// -1) points from the wall back at the body.
			Assert.Equal(2f, body.GetComponent<Rigidbody>().velocity.z);
			Assert.Equal(0.5f, body.transform.position.z, 1);
			Assert.Empty(Host.Log);
			Host.Wait(0.5f);
			Assert.Equal(new[] { "(0.0, 0.0, -1.0)" }, Host.Log);

			// a hit 45 degrees to the right of the way it moves
			var force = new GameObject("Force").AddComponent<ImpactForceTest>();
			force.transform.position = new Vector3(1f, 0f, 1f);
			force.m_impactPosition = new Vector2D(3f, 3f);
			force.m_velocity = new Vector2D(0f, 3f);
			force.UpdateImpact();
			Assert.Equal(2.201f, force.m_impact, 3);
			Assert.Equal(-6f, force.m_torque, 3);
			force.UpdateImpulse();
			Assert.Equal(1.5f, force.m_impulse.x, 3);
			Assert.Equal(1.5f, force.m_impulse.z, 3);
			Assert.Equal(-1.5f, force.m_torqueVector.z, 3);
			// 2.121 is 3 times cos 45 degrees, and 2.121 times cos 45 degrees gives the 1.5 on
			// each of x and z.
			Assert.Equal(-2.121f, force.m_torque, 3);
		}

		[Fact]
		public void SandboxKeyCyclesTheActiveObjectAndMeshCheckersReadTheMesh()
		{
			Host.Reset();
			GameObject[] objects = { new GameObject("A"), new GameObject("B"), new GameObject("C") };
			GameRun.Set(new GameObject("Loop").AddComponent<ActivateObjectsInLoop>(), "m_objects", objects);
			// Each press shows only the next object and wraps around: first B, then C, then A
			// again.
			Host.PressKey(KeyCode.O);
			Assert.Equal(new[] { false, true, false }, objects.Select(o => o.activeSelf));
			Host.PressKey(KeyCode.O);
			Host.PressKey(KeyCode.O);
			Assert.Equal(new[] { true, false, false }, objects.Select(o => o.activeSelf));

			var rock = new GameObject("Rock");
			Mesh mesh = NewMesh("RockMesh", 3, 1, 1);
			mesh.RecalculateNormals();
			GameRun.Set(rock.AddComponent<MeshFilter>(), "sharedMesh", mesh);
			rock.AddComponent<IsReadable>();
			var normals = rock.AddComponent<NormalVisualizer>();
			// The visualizer reads the vertex count and normals as soon as it is added, before any
			// frame runs.
			Assert.Equal(3, GameRun.Internal(normals, "m_count"));
			Assert.Equal(mesh.normals, (Vector3[])GameRun.Internal(normals, "m_normals"));
			Host.Frame();
			Assert.Equal("RockMesh isReadable: True", Host.Log.Last());
			// UploadMeshData(true) makes the mesh unreadable, and IsReadable reports this on the
			// next frame.
			mesh.UploadMeshData(true);
			Host.Frame();
			Assert.Equal("RockMesh isReadable: False", Host.Log.Last());
			rock.SetActive(false);
			// Deactivating the object drops the visualizer's cached vertices.
			Assert.Null(GameRun.Internal(normals, "m_vertices"));
		}
	}
}
