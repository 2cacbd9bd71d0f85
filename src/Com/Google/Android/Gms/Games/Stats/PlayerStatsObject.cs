/*
 * Exposes a Java player-statistics object to C# by forwarding each getter, by name and JNI
 * signature, to the wrapped native object, and reads the class's static constants directly from
 * the Java class.
 */
using System;
using UnityEngine;
using Google.Developers;

namespace Com.Google.Android.Gms.Games.Stats
{
	/// <summary>
	/// Each instance method reaches the Java object behind the constructor's pointer through the
	/// inherited InvokeCall.
	/// </summary>
	public class PlayerStatsObject : JavaObjWrapper, PlayerStats
	{
		public PlayerStatsObject(IntPtr obj) : base(obj)
		{
		}

		public float getHighSpenderProbability()
		{
			// "()F" is the JNI signature of a method with no arguments returning float; the "()I"
			// calls return int, and the type argument must match.
			return this.InvokeCall<float>("getHighSpenderProbability", "()F", new object[0]);
		}

		public float getSpendProbability()
		{
			return this.InvokeCall<float>("getSpendProbability", "()F", new object[0]);
		}

		public float getAverageSessionLength()
		{
			return this.InvokeCall<float>("getAverageSessionLength", "()F", new object[0]);
		}

		public int getDaysSinceLastPlayed()
		{
			return this.InvokeCall<int>("getDaysSinceLastPlayed", "()I", new object[0]);
		}

		public int getNumberOfPurchases()
		{
			return this.InvokeCall<int>("getNumberOfPurchases", "()I", new object[0]);
		}

		public float getChurnProbability()
		{
			return this.InvokeCall<float>("getChurnProbability", "()F", new object[0]);
		}

		public int getNumberOfSessions()
		{
			return this.InvokeCall<int>("getNumberOfSessions", "()I", new object[0]);
		}

		public float getTotalSpendNext28Days()
		{
			return this.InvokeCall<float>("getTotalSpendNext28Days", "()F", new object[0]);
		}

		public float getSpendPercentile()
		{
			return this.InvokeCall<float>("getSpendPercentile", "()F", new object[0]);
		}

		public float getSessionPercentile()
		{
			return this.InvokeCall<float>("getSessionPercentile", "()F", new object[0]);
		}

		public static int CONTENTS_FILE_DESCRIPTOR
		{
			get
			{
				// Each get reads the field from the Java class again; this path equals CLASS_NAME.
				return JavaObjWrapper.GetStaticIntField("com/google/android/gms/games/stats/PlayerStats", "CONTENTS_FILE_DESCRIPTOR");
			}
		}

		public static int PARCELABLE_WRITE_RETURN_VALUE
		{
			get
			{
				return JavaObjWrapper.GetStaticIntField("com/google/android/gms/games/stats/PlayerStats", "PARCELABLE_WRITE_RETURN_VALUE");
			}
		}

		public static float UNSET_VALUE
		{
			get
			{
				return JavaObjWrapper.GetStaticFloatField(CLASS_NAME, "UNSET_VALUE");
			}
		}

		/// <summary>
		/// The Java class name in slash-separated form, as JNI class lookups use.
		/// </summary>
		private const string CLASS_NAME = "com/google/android/gms/games/stats/PlayerStats";
	}
}
