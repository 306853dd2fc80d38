// Stand-in for Unity's ParticleSystem (Unity can't be had here): keeps its settings and play state and counts emitted particles; nothing is simulated or drawn.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		internal bool m_playing;
		internal bool m_paused;
		internal int m_emitted;
		internal MinMaxCurve m_emissionRate;
		internal MinMaxCurve m_inheritVelocityCurve;
		private Color m_startColor;
		private float m_startSpeed;
		private float m_startSize;
		private float m_gravityModifier;

		public InheritVelocityModule inheritVelocity { get { return new InheritVelocityModule(this); } }
		public EmissionModule emission { get { return new EmissionModule(this); } }
		public float emissionRate { get { return m_emissionRate.constantMax; } set { m_emissionRate = value; } }
		public Color startColor { get { return m_startColor; } set { m_startColor = value; } }
		public float startSpeed { get { return m_startSpeed; } set { m_startSpeed = value; } }
		public float startSize { get { return m_startSize; } set { m_startSize = value; } }
		public float gravityModifier { get { return m_gravityModifier; } set { m_gravityModifier = value; } }

		/// <summary>
		/// Unity's Play also starts child systems by default; this stub changes only this system's
		/// flags.
		/// </summary>
		public void Play()
		{
			m_playing = true;
			m_paused = false;
		}

		public void Pause()
		{
			m_paused = true;
			m_playing = false;
		}

		/// <summary>
		/// Unity spawns count particles at once; this stub only adds count to a running total.
		/// </summary>
		public void Emit(int count)
		{
			m_emitted += count;
		}

		// Modules are views on their ParticleSystem, as in Unity: a copy's setters write to the system.
		public struct InheritVelocityModule
		{
			private readonly ParticleSystem m_system;

			internal InheritVelocityModule(ParticleSystem system)
			{
				m_system = system;
			}

			public MinMaxCurve curve { get { return m_system.m_inheritVelocityCurve; } set { m_system.m_inheritVelocityCurve = value; } }
		}

		public struct EmissionModule
		{
			private readonly ParticleSystem m_system;

			internal EmissionModule(ParticleSystem system)
			{
				m_system = system;
			}

			public MinMaxCurve rate { get { return m_system.m_emissionRate; } set { m_system.m_emissionRate = value; } }
		}

		[System.Serializable]
		public struct MinMaxCurve
		{
			public ParticleSystemCurveMode mode { get; set; }
			public float constantMin { get; set; }
			public float constantMax { get; set; }

			public static implicit operator MinMaxCurve(float constant)
			{
				MinMaxCurve curve = new MinMaxCurve();
				curve.mode = ParticleSystemCurveMode.Constant;
				curve.constantMax = constant;
				return curve;
			}
		}
	}

	/// <summary>
	/// Unity's enum also has Curve (1) and TwoCurves (2); this stub has neither.
	/// </summary>
	public enum ParticleSystemCurveMode
	{
		Constant = 0,
		TwoConstants = 3
	}
}
