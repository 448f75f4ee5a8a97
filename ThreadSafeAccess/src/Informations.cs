using System;
using System.Reflection;

namespace ThreadSafeAccess
{
	/// <summary>
	/// Basic informations
	/// </summary>
	public static class Informations
	{
		/// <summary>
		/// Get the GUID of this class
		/// </summary>
		public static Guid GUID
		{ get {

				return new Guid("{88808635-f5b3-46ff-a6de-1338910c20d8}");
		} }

		/// <summary>
		/// Get the current version of this class
		/// </summary>
		public static Version Version
		{ get {

				return Assembly.GetExecutingAssembly().GetName().Version;
		} }

		/// <summary>
		/// Get the name of the file
		/// </summary>
		public static string Filename
		{ get {

				return System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location);
		} }

		/// <summary>
		/// Released on
		/// </summary>
		public static DateTime ProgrammedOn
		{ get {

				return new DateTime(2008, 12, 17, 10, 50, 00, DateTimeKind.Utc);
		} }

		/// <summary>
		/// Programmed from...
		/// </summary>
		public static string ProgrammedFrom
		{ get {

				return "Doe, Jane";
		} }
	}
}
