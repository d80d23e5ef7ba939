// Stand-in for the Unity engine: the transform hierarchy with local and world position, rotation and scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return parentTransform; }
            // Only world position and rotation are kept on reparenting in this stub; Unity also
            // changes localScale to keep the world scale.
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                if (!ReferenceEquals(parentTransform, null)) parentTransform.children.Remove(this);
                parentTransform = value;
                if (!ReferenceEquals(value, null)) value.children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }

        public Vector3 localScale { get { return localScl; } set { localScl = value; } }

        public Vector3 position
        {
            get { return ReferenceEquals(parentTransform, null) ? localPos : parentTransform.TransformPoint(localPos); }
            set { localPos = ReferenceEquals(parentTransform, null) ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return ReferenceEquals(parentTransform, null) ? localRot : Quaternion.Multiply(parentTransform.rotation, localRot); }
            set
            {
                Quaternion world = value.Normalized;
                localRot = ReferenceEquals(parentTransform, null) ? world : Quaternion.Multiply(parentTransform.rotation.Inverse, world).Normalized;
            }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.EulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRot.EulerAngles; }
            set { localRot = Quaternion.Euler(value); }
        }

        /// <summary>
        /// lossyScale, TransformPoint and InverseTransformPoint are internal in this stub; in Unity
        /// they are public.
        /// </summary>
        internal Vector3 lossyScale
        {
            get { return ReferenceEquals(parentTransform, null) ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

        internal Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }

        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = rotation.Inverse * (point - position);
            Vector3 scale = lossyScale;
            return new Vector3(Divide(local.x, scale.x), Divide(local.y, scale.y), Divide(local.z, scale.z));
        }

        /// <summary>A zero scale flattens that axis, so any point on it maps to 0.</summary>
        static float Divide(float value, float scale) { return scale == 0 ? 0 : value / scale; }

        /// <summary>Turns about the local axes by the given degrees.</summary>
        public void Rotate(Vector3 eulerDegrees) { localRot = Quaternion.Multiply(localRot, Quaternion.Euler(eulerDegrees)).Normalized; }

        public void LookAt(Transform target) { LookAt(target.position); }

        public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }
}
