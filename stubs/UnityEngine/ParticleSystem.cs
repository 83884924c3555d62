// Stand-in for Unity's UnityEngine.ParticleSystem: keeps its main-module settings (no particles are simulated).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private MinMaxCurve m_StartDelay;

        public MainModule main { get { return new MainModule(this); } }

        /// <summary>A view of the system's settings: setting through a copy changes the system, as in Unity.</summary>
        public struct MainModule
        {
            private readonly ParticleSystem m_System;

            internal MainModule(ParticleSystem system)
            {
                m_System = system;
            }

            public MinMaxCurve startDelay
            {
                get { return m_System.m_StartDelay; }
                set { m_System.m_StartDelay = value; }
            }
        }

        public struct MinMaxCurve
        {
            private float m_Constant;

            internal MinMaxCurve(float constant)
            {
                m_Constant = constant;
            }

            public static implicit operator MinMaxCurve(float constant)
            {
                return new MinMaxCurve(constant);
            }
        }
    }
}
