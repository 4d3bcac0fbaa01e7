/*
 * Settings serialized as JSON: an integration key plus server fields with defaults.
 */
using System.Runtime.Serialization;

namespace TallaRix
{
	[DataContract]
	public class TallaRixModel
	{
		[DataMember]
		public string IntegrationKey { get; set; }

		[DataMember]
		public string ServerName { get; set; } = "portal.example";

		[DataMember]
		public string ServerUrl { get; set; } = "udb/uploader";
	}
}
