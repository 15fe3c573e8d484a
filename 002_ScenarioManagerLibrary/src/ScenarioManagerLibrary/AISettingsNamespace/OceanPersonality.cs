using System;

namespace ScenarioManagerLibrary.AISettingsNamespace
{
    /// <summary>
    /// The five OCEAN traits of a student (Openness, Conscientiousness, Extraversion,
    /// Agreeableness, Neuroticism), each from 0 to 1; 0.5 is average.
    /// </summary>
    public class OceanPersonality
    {
        private static readonly Random Random = new Random();

        public float O { get; set; }
        public float C { get; set; }
        public float E { get; set; }
        public float A { get; set; }
        public float N { get; set; }

        /// <summary>
        /// Needed by XmlSerializer; all traits average.
        /// </summary>
        public OceanPersonality() : this(0.5f, 0.5f, 0.5f, 0.5f, 0.5f)
        {
        }

        public OceanPersonality(float o, float c, float e, float a, float n)
        {
            O = o;
            C = c;
            E = e;
            A = a;
            N = n;
        }

        /// <summary>
        /// The preset traits of a personality type; Random draws each trait from 0 to 1, and
        /// Custom (which has no preset) gives the average one.
        /// </summary>
        public static OceanPersonality GetPersonalityFrom(PersonalityType type)
        {
            switch (type)
            {
                case PersonalityType.Random:
                    return new OceanPersonality((float)Random.NextDouble(), (float)Random.NextDouble(), (float)Random.NextDouble(), (float)Random.NextDouble(), (float)Random.NextDouble());
                case PersonalityType.Distracted:
                    return new OceanPersonality(0.4f, 0.2f, 0.5f, 0.5f, 0.5f);
                case PersonalityType.Extrovert:
                    return new OceanPersonality(0.6f, 0.4f, 0.9f, 0.6f, 0.3f);
                case PersonalityType.Introvert:
                    return new OceanPersonality(0.5f, 0.6f, 0.1f, 0.5f, 0.6f);
                case PersonalityType.Learner:
                    return new OceanPersonality(0.8f, 0.8f, 0.5f, 0.6f, 0.3f);
                case PersonalityType.Naughty:
                    return new OceanPersonality(0.5f, 0.2f, 0.8f, 0.2f, 0.6f);
                case PersonalityType.Nice:
                    return new OceanPersonality(0.6f, 0.6f, 0.5f, 0.9f, 0.3f);
                case PersonalityType.Nonconformist:
                    return new OceanPersonality(0.9f, 0.3f, 0.6f, 0.2f, 0.5f);
                default:
                    return new OceanPersonality(0.5f, 0.5f, 0.5f, 0.5f, 0.5f);
            }
        }

        /// <summary>
        /// Shown in the student's bio, e.g. "O 0.5 C 0.2 E 0.8 A 0.2 N 0.6".
        /// </summary>
        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "O {0:0.##} C {1:0.##} E {2:0.##} A {3:0.##} N {4:0.##}", O, C, E, A, N);
        }
    }
}
