/*
 * Turns Unity AnimationCurves into byte arrays and back by copying them into mirror classes that
 * protobuf-net can serialize: one holds the keys and wrap modes, the other holds one key's time,
 * value and tangents. Extension methods on AnimationCurve and byte[] wrap the whole round trip.
 * The generic helper also offers a BinaryFormatter path, which uses the custom binder to resolve
 * type names.
 */
using System.Runtime.Serialization;
using System;
using System.Reflection;
using ProtoBuf;
using System.IO;

using UnityEngine;

namespace obtatia
{
    sealed class VersionDeserializationBinder : SerializationBinder
    {
        /// <summary>
        /// If the stored assembly name starts with the executing assembly's simple name, it is
        /// replaced with the current full name, so data that names another version of this assembly
        /// resolves to types loaded now. Other names pass through unchanged.
        /// </summary>
        public override Type BindToType(string assemblyName,
        string typeName)
        {
            string exeAssembly = Assembly.GetExecutingAssembly().FullName;
            // The simple name is everything before the first comma of the full assembly name.
            string assname = exeAssembly.Split(new char[] { ',' })[0];
            if (assemblyName.StartsWith(assname))
            {
                assemblyName = exeAssembly;
            }
            return Type.GetType(String.Format("{0}, {1}",
            typeName, assemblyName));
        }
    }
	/// <summary>
	/// Member numbers are the wire tags; changing them would break reading bytes written earlier.
	/// </summary>
	[ProtoContract]
	public class xAnimationCurve
	{
		[ProtoMember(1)]
		public xKeyFrame[] xkeyFrames;
		[ProtoMember(2)]
		public WrapMode preWrapMode;
		[ProtoMember(3)]
		public WrapMode postWrapMode;
		
		public static xAnimationCurve ConvertFromAnimationCurve(AnimationCurve crv)
		{
			xAnimationCurve x = new xAnimationCurve();
			x.preWrapMode = crv.preWrapMode;
			x.postWrapMode = crv.postWrapMode;
			x.xkeyFrames = new xKeyFrame[crv.keys.Length];
			for(int i=0;i<x.xkeyFrames.Length;i++)
			{
				x.xkeyFrames[i] = xKeyFrame.ConvertFromKeyFrame(crv.keys[i]);
			}
			return x;
		}
		/// <summary>
		/// Only time, value and the two tangents are carried per key, since xKeyFrame holds nothing
		/// more.
		/// </summary>
		public AnimationCurve ToAnimationCurve ()
		{
			AnimationCurve curve = new AnimationCurve();
			
			var keys =new Keyframe[xkeyFrames.Length];
			for(int i=0;i<xkeyFrames.Length;i++)
			{
				keys[i]= xkeyFrames[i].ToKeyFrame();
			}
			curve.keys = keys;
			curve.preWrapMode = preWrapMode;
			curve.postWrapMode = postWrapMode;
			return curve;
		}
	}
	public static class xAnimationCurveExtended
	{
		/// <summary>
		/// The bytes must be an xAnimationCurve written by SerializeAnimationCurve or an equivalent
		/// protobuf encoding.
		/// </summary>
		public static AnimationCurve DeserializeAnimationCurve(this byte[] byt)
		{
			xAnimationCurve x = xSerialization<xAnimationCurve>.DeserializeProto(byt);
			return x.ToAnimationCurve();
		}
		public static byte[] SerializeAnimationCurve(this AnimationCurve curve )
		{
			xAnimationCurve x = xAnimationCurve.ConvertFromAnimationCurve(curve);
			return xSerialization<xAnimationCurve>.SerializeProto(x);
		}
	}


	[ProtoContract]
	public class xKeyFrame
	{
		[ProtoMember(1)]
		public float time;
		[ProtoMember(2)]
		public float value;
		[ProtoMember(3)]
		public float inTangent;
		[ProtoMember(4)]
		public float outTangent;
		
		public static xKeyFrame ConvertFromKeyFrame(Keyframe k)
		{
			return new xKeyFrame(){time =k.time,value =k.value,inTangent = k.inTangent,outTangent = k.outTangent};
		}
		public Keyframe ToKeyFrame ()
		{
			return new Keyframe(time,value,inTangent,outTangent);
		}
	}
	public class xSerialization<T>
	{
		public static T Deserialize(byte[] data)
		{	
			using(MemoryStream deSerializeMemoryStream = new MemoryStream())
			{
				IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				// Write the serialized data to the memory stream
				deSerializeMemoryStream.Write(data, 0, data.Length);
				// The stream must be rewound after writing, or the formatter would start reading
				// at the end.
				deSerializeMemoryStream.Position =0;
				// The binder is set before Deserialize, so assembly names are remapped during the
				// read.
				formatter.Binder = new VersionDeserializationBinder();
				T obj = (T) formatter.Deserialize(deSerializeMemoryStream);
				deSerializeMemoryStream.Close();
				return obj;
			}
		}
		public static T DeserializeProto(byte[] data)
		{
			using (var ms = new MemoryStream(data))
		    {
				// protobuf-net reads straight from a stream that wraps the given buffer.
				return Serializer.Deserialize<T>(ms);
			}
		
		}
		public static byte[] Serialize(T obj)
		{
			IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			using(MemoryStream SerializeMemoryStream = new MemoryStream())
			{
				formatter.Serialize(SerializeMemoryStream, obj);
		
				// ToArray copies only the written bytes, not the stream's spare capacity.
				byte[] data = SerializeMemoryStream.ToArray();
				
				SerializeMemoryStream.Close();
				return data;
			}
		}
		public static byte[] SerializeProto(T obj)
		{
			using (var ms = new MemoryStream())
			{
				Serializer.Serialize(ms,obj);
				byte[] data = ms.ToArray();
				ms.Close();
				return data;
				
			}
		}
	}
}
