/*
 * Serializable plain-field mirrors of Unity's Vector3 and Color. Implicit conversions in both
 * directions copy components one to one, so values can be assigned either way without explicit
 * calls.
 */
using UnityEngine;
namespace Assets.Scripts
{
    [System.Serializable]
    public struct SerializableVector3
    {
        public float x;
        public float y;
        public float z;

        public SerializableVector3(float x,float y,float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>
        /// Order is preserved, so LectureRecord's (concentration, enjoyment, knowledge) samples
        /// read back as x, y and z.
        /// </summary>
        public static implicit operator Vector3(SerializableVector3 v3)
        {
            return new Vector3(v3.x, v3.y, v3.z);
        }

        public static implicit operator SerializableVector3(Vector3 v3)
        {
            return new SerializableVector3(v3.x, v3.y, v3.z);
        }

    }

    [System.Serializable]
    public struct SerializableColor
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public SerializableColor(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        /// <summary>
        /// Alpha is carried over as well, so transparency in a timeline colour survives the round
        /// trip.
        /// </summary>
        public static implicit operator Color(SerializableColor col)
        {
            return new Color(col.r, col.g, col.b, col.a);
        }

        public static implicit operator SerializableColor(Color col)
        {
            return new SerializableColor(col.r, col.g, col.b, col.a);
        }

    }



}
