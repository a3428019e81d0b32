using System;

namespace Boomlagoon.JSON
{
	#region Declarations

	/// <summary>
	/// Each value's comment names the type that kind of value maps to.
	/// </summary>
	public enum JSONValueType
	{
		String, //string
		Number, //double
		Object, //JSONObject
		Array, // JSONArray
		Boolean, //bool
		Null //null
	}

    #endregion
}
