namespace NeedfulThings
{
	public static class Informations
	{
		/// <summary>
		/// Get the GUID of this component
		/// </summary>
		/// <returns>GUID - as System.Guid</returns>
		public static System.Guid GUID
		{
			get
			{
				return new System.Guid("{ba64d949-4427-4581-8973-3ba69bc372ca}");
			}
		}
		/// <summary>
		/// Get the version of this component assembly
		/// </summary>
		/// <returns>Version - as System.Version</returns>
		public static System.Version Version
		{
			get
			{
				return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
			}
		}
		/// <summary>
		/// Get the current file name 
		/// </summary>
		/// <returns>Filename - as String</returns>
		public static string Filename
		{
			get
			{
				return System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location);
			}
		}
		/// <summary>
		/// Get the date/time component was finished
		/// </summary>
		/// <returns>Date - as System.DateTime</returns>
		public static System.DateTime ProgrammedOn
		{
			get
			{
				return new System.DateTime(0x7d8, 12, 0x11, 10, 50, 0, 0, System.DateTimeKind.Utc);
			}
		}

		/// <summary>
		/// Get the programmers name
		/// </summary>
		public static string ProgrammedFrom
		{
			get
			{
				return "Doe, Jordan";
			}
		}
	}
}
