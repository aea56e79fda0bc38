using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace mireTec.DLNA.MediaReceiver.Models {


	[GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[SerializableAttribute()]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(Namespace="urn:schemas-upnp-org:metadata-1-0/DIDL-Lite/", TypeName="item.type")]
	public class itemtype {
		
		[XmlElementAttribute(Namespace="http://purl.org/dc/elements/1.1/", Order=0)]
		public elementType title { get; set; }
		
		[XmlElementAttribute("searchClass", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=1)]
		public searchClasstype[] searchClass { get; set; }
		
		[XmlElementAttribute("createClass", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=2)]
		public searchClasstype[] createClass { get; set; }
		
		[XmlElementAttribute("writeStatus", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=3)]
		public statustype[] writeStatus { get; set; }
		
		[XmlElementAttribute("artist", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=4)]
		public personWithRoletype[] artist { get; set; }
		
		[XmlElementAttribute("actor", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=5)]
		public personWithRoletype[] actor { get; set; }
		
		[XmlElementAttribute("author", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=6)]
		public personWithRoletype[] author { get; set; }
		
		[XmlElementAttribute("producer", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=7)]
		public string[] producer { get; set; }
		
		[XmlElementAttribute("director", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=8)]
		public string[] director { get; set; }
		
		[XmlElementAttribute("genre", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=9)]
		public genretype[] genre { get; set; }
		
		[XmlElementAttribute("album", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=10)]
		public string[] album { get; set; }
		
		[XmlElementAttribute("playlist", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=11)]
		public string[] playlist { get; set; }
		
		[XmlElementAttribute("albumArtURI", Order=12, DataType="anyURI", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public string[] albumArtURI { get; set; }
		
		[XmlElementAttribute("artistDiscographyURI", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=13, DataType="anyURI")]
		public string[] artistDiscographyURI { get; set; }
		
		[XmlElementAttribute("lyricsURI", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=14, DataType="anyURI")]
		public string[] lyricsURI { get; set; }
		
		[XmlElementAttribute("storageTotal", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=15)]
		public long[] storageTotal { get; set; }
		
		[XmlElementAttribute("storageUsed", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=16)]
		public long[] storageUsed { get; set; }
		
		[XmlElementAttribute("storageFree", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=17)]
		public long[] storageFree { get; set; }
		
		[XmlElementAttribute("storageMaxPartition", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=18)]
		public long[] storageMaxPartition { get; set; }
		
		[XmlElementAttribute("storageMedium", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=19)]
		public string[] storageMedium { get; set; }
		
		[XmlElementAttribute("longDescription", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=20)]
		public string[] longDescription { get; set; }
		
		[XmlElementAttribute("icon", Order=21, DataType="anyURI", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public string[] icon { get; set; }
		
		[XmlElementAttribute("region", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=22)]
		public string[] region { get; set; }
		
		[XmlElementAttribute("rights", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=23)]
		public string[] rights { get; set; }
		
		[XmlElementAttribute("playbackCount", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=24)]
		public int[] playbackCount { get; set; }
		
		[XmlElementAttribute("lastPlaybackTime", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=25)]
		public System.DateTime[] lastPlaybackTime { get; set; }
		
		[XmlElementAttribute("lastPlaybackPosition", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=26)]
		public string[] lastPlaybackPosition { get; set; }
		
		[XmlElementAttribute("recordedStartDateTime", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=27)]
		public System.DateTime[] recordedStartDateTime { get; set; }
		
		[XmlElementAttribute("recordedDuration", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=28)]
		public string[] recordedDuration { get; set; }
		
		[XmlElementAttribute("recordedDayOfWeek", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=29)]
		public dayOfWeekenlen3[] recordedDayOfWeek { get; set; }
		
		[XmlElementAttribute("srsRecordScheduleID", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=30)]
		public string[] srsRecordScheduleID { get; set; }
		
		[XmlElementAttribute("srsRecordTaskID", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=31)]
		public string[] srsRecordTaskID { get; set; }
		
		[XmlElementAttribute("recordable", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=32)]
		public bool[] recordable { get; set; }
		
		[XmlElementAttribute("programTitle", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=33)]
		public string[] programTitle { get; set; }
		
		[XmlElementAttribute("seriesTitle", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=34)]
		public string[] seriesTitle { get; set; }
		
		[XmlElementAttribute("programID", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=35)]
		public programIDtype[] programID { get; set; }
		
		[XmlElementAttribute("seriesID", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=36)]
		public programIDtype[] seriesID { get; set; }
		
		[XmlElementAttribute("channelID", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=37)]
		public channelIDtype[] channelID { get; set; }
		
		[XmlElementAttribute("episodeCount", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=38)]
		public uint[] episodeCount { get; set; }
		
		[XmlElementAttribute("episodeNumber", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=39)]
		public uint[] episodeNumber { get; set; }
		
		[XmlElementAttribute("programCode", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=40)]
		public programCodetype[] programCode { get; set; }
		
		[XmlElementAttribute("rating", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=41)]
		public ratingtype[] rating { get; set; }
		
		[XmlElementAttribute("episodeType", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=42)]
		public string[] episodeType { get; set; }
		
		[XmlElementAttribute("channelGroupName", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=43)]
		public channelGroupNametype[] channelGroupName { get; set; }
		
		[XmlElementAttribute("callSign", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=44)]
		public string[] callSign { get; set; }
		
		[XmlElementAttribute("networkAffiliation", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=45)]
		public string[] networkAffiliation { get; set; }
		
		[XmlElementAttribute("serviceProvider", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=46)]
		public string[] serviceProvider { get; set; }
		
		[XmlElementAttribute("price", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=47)]
		public pricetype[] price { get; set; }
		
		[XmlElementAttribute("payPerView", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=48)]
		public bool[] payPerView { get; set; }
		
		[XmlElementAttribute("epgProviderName", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=49)]
		public string[] epgProviderName { get; set; }
		
		[XmlElementAttribute("dateTimeRange", Order=50, DataType="token", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public string[] dateTimeRange { get; set; }
		
		[XmlElementAttribute("radioCallSign", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=51)]
		public string[] radioCallSign { get; set; }
		
		[XmlElementAttribute("radioStationID", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=52)]
		public string[] radioStationID { get; set; }
		
		[XmlElementAttribute("radioBand", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=53)]
		public string[] radioBand { get; set; }
		
		[XmlElementAttribute("channelNr", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=54)]
		public int[] channelNr { get; set; }
		
		[XmlElementAttribute("channelName", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=55)]
		public string[] channelName { get; set; }
		
		[XmlElementAttribute("scheduledStartTime", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=56)]
		public string[] scheduledStartTime { get; set; }
		
		[XmlElementAttribute("scheduledEndTime", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=57)]
		public string[] scheduledEndTime { get; set; }
		
		[XmlElementAttribute("signalStrength", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=58)]
		public string[] signalStrength { get; set; }
		
		[XmlElementAttribute("signalLocked", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=59)]
		public bool[] signalLocked { get; set; }
		
		[XmlElementAttribute("tuned", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=60)]
		public bool[] tuned { get; set; }
		
		[XmlElementAttribute("bookmarkID", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=61)]
		public string[] bookmarkID { get; set; }
		
		[XmlElementAttribute("bookmarkedObjectID", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=62)]
		public string[] bookmarkedObjectID { get; set; }
		
		[XmlElementAttribute("deviceUDN", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=63)]
		public deviceUDNtype[] deviceUDN { get; set; }
		
		[XmlElementAttribute("stateVariableCollection", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=64)]
		public stateVariableCollectiontype[] stateVariableCollection { get; set; }
		
		[XmlElementAttribute("DVDRegionCode", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=65)]
		public int[] DVDRegionCode { get; set; }
		
		[XmlElementAttribute("originalTrackNumber", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=66)]
		public int[] originalTrackNumber { get; set; }
		
		[XmlElementAttribute("toc", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=67)]
		public string[] toc { get; set; }
		
		[XmlElementAttribute("userAnnotation", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=68)]
		public string[] userAnnotation { get; set; }
		
		[XmlElementAttribute("contributor", Namespace="http://purl.org/dc/elements/1.1/", Order=69)]
		public elementType[] contributor { get; set; }
		
		[XmlElementAttribute("creator", Namespace="http://purl.org/dc/elements/1.1/", Order=70)]
		public elementType[] creator { get; set; }
		
		[XmlElementAttribute("date", Namespace="http://purl.org/dc/elements/1.1/", Order=71)]
		public elementType[] date { get; set; }
		
		[XmlElementAttribute("description", Namespace="http://purl.org/dc/elements/1.1/", Order=72)]
		public elementType[] description { get; set; }
		
		[XmlElementAttribute("language", Namespace="http://purl.org/dc/elements/1.1/", Order=73)]
		public elementType[] language { get; set; }
		
		[XmlElementAttribute("publisher", Namespace="http://purl.org/dc/elements/1.1/", Order=74)]
		public elementType[] publisher { get; set; }
		
		[XmlElementAttribute("relation", Namespace="http://purl.org/dc/elements/1.1/", Order=75)]
		public elementType[] relation { get; set; }
		
		[XmlElementAttribute("rights", Namespace="http://purl.org/dc/elements/1.1/", Order=76)]
		public elementType[] rights1 { get; set; }
		
		[XmlElementAttribute("desc", Order=77)]
		public desctype[] desc { get; set; }
		
		[XmlElementAttribute("res", Order=78)]
		public restype[] res { get; set; }
		
		[XmlElementAttribute(Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", Order=79)]
		public classtype @class { get; set; }
		
		[XmlElementAttribute("searchClass", Order=80, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public searchClasstype[] searchClass1 { get; set; }
		
		[XmlElementAttribute("createClass", Order=81, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public searchClasstype[] createClass1 { get; set; }
		
		[XmlElementAttribute("writeStatus", Order=82, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public statustype[] writeStatus1 { get; set; }
		
		[XmlElementAttribute("artist", Order=83, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public personWithRoletype[] artist1 { get; set; }
		
		[XmlElementAttribute("actor", Order=84, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public personWithRoletype[] actor1 { get; set; }
		
		[XmlElementAttribute("author", Order=85, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public personWithRoletype[] author1 { get; set; }
		
		[XmlElementAttribute("producer", Order=86, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public string[] producer1 { get; set; }
		
		[XmlElementAttribute("director", Order=87, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public string[] director1 { get; set; }
		
		[XmlElementAttribute("genre", Order=88, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public genretype[] genre1 { get; set; }
		
		[XmlElementAttribute("album", Order=89, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public string[] album1 { get; set; }
		
		[XmlElementAttribute("playlist", Order=90, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public string[] playlist1 { get; set; }
		
		[XmlElementAttribute("albumArtURI", Order=91, DataType="anyURI", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public string[] albumArtURI1 { get; set; }
		
		[XmlElementAttribute("artistDiscographyURI", Order=92, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", DataType="anyURI")]
		public string[] artistDiscographyURI1 { get; set; }
		
		[XmlElementAttribute("lyricsURI", Order=93, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", DataType="anyURI")]
		public string[] lyricsURI1 { get; set; }
		
		[XmlElementAttribute("storageTotal", Order=94, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public long[] storageTotal1 { get; set; }
		
		[XmlElementAttribute("storageUsed", Order=95, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public long[] storageUsed1 { get; set; }
		
		[XmlElementAttribute("storageFree", Order=96, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public long[] storageFree1 { get; set; }
		
		[XmlElementAttribute("storageMaxPartition", Order=97, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public long[] storageMaxPartition1 { get; set; }
		
		[XmlElementAttribute("storageMedium", Order=98, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public string[] storageMedium1 { get; set; }
		
		[XmlElementAttribute("longDescription", Order=99, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public string[] longDescription1 { get; set; }
		
		[XmlElementAttribute("icon", Order=100, DataType="anyURI", Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public string[] icon1 { get; set; }
		
		[XmlElementAttribute("region", Order=101, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public string[] region1 { get; set; }
		
		[XmlElementAttribute("rights", Order=102, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public string[] rights2 { get; set; }
		
		[XmlElementAttribute("playbackCount", Order=103, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public int[] playbackCount1 { get; set; }
		
		[XmlElementAttribute("lastPlaybackTime", Order=104, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public System.DateTime[] lastPlaybackTime1 { get; set; }
		
		[XmlElementAttribute("lastPlaybackPosition", Order=105, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public string[] lastPlaybackPosition1 { get; set; }
		
		[XmlElementAttribute("recordedStartDateTime", Order=106, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public System.DateTime[] recordedStartDateTime1 { get; set; }
		
		[XmlElementAttribute("recordedDuration", Order=107, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public string[] recordedDuration1 { get; set; }
		
		[XmlElementAttribute("recordedDayOfWeek", Order=108, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public dayOfWeekenlen3[] recordedDayOfWeek1 { get; set; }
		
		[XmlElementAttribute("srsRecordScheduleID", Order=109, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public string[] srsRecordScheduleID1 { get; set; }
		
		[XmlElementAttribute("srsRecordTaskID", Order=110, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public string[] srsRecordTaskID1 { get; set; }
		
		[XmlElementAttribute("recordable", Order=111, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public bool[] recordable1 { get; set; }
		
		[XmlElementAttribute("programTitle", Order=112, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public string[] programTitle1 { get; set; }
		
		[XmlElementAttribute("seriesTitle", Order=113, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public string[] seriesTitle1 { get; set; }
		
		[XmlElementAttribute("programID", Order=114, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public programIDtype[] programID1 { get; set; }
		
		[XmlElementAttribute("seriesID", Order=115, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public programIDtype[] seriesID1 { get; set; }
		
		[XmlElementAttribute("channelID", Order=116, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public channelIDtype[] channelID1 { get; set; }
		
		[XmlElementAttribute("episodeCount", Order=117, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public uint[] episodeCount1 { get; set; }
		
		[XmlElementAttribute("episodeNumber", Order=118, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public uint[] episodeNumber1 { get; set; }
		
		[XmlElementAttribute("programCode", Order=119, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public programCodetype[] programCode1 { get; set; }
		
		[XmlElementAttribute("rating", Order=120, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public ratingtype[] rating1 { get; set; }
		
		[XmlElementAttribute("episodeType", Order=121, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public string[] episodeType1 { get; set; }
		
		[XmlElementAttribute("channelGroupName", Order=122, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public channelGroupNametype[] channelGroupName1 { get; set; }
		
		[XmlElementAttribute("callSign", Order=123, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public string[] callSign1 { get; set; }
		
		[XmlElementAttribute("networkAffiliation", Order=124, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public string[] networkAffiliation1 { get; set; }
		
		[XmlElementAttribute("serviceProvider", Order=125, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public string[] serviceProvider1 { get; set; }
		
		[XmlElementAttribute("price", Order=126, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public pricetype[] price1 { get; set; }
		
		[XmlElementAttribute("payPerView", Order=127, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public bool[] payPerView1 { get; set; }
		
		[XmlElementAttribute("epgProviderName", Order=128, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public string[] epgProviderName1 { get; set; }
		
		[XmlElementAttribute("dateTimeRange", Order=129, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", DataType="token")]
		public string[] dateTimeRange1 { get; set; }
		
		[XmlElementAttribute("radioCallSign", Order=130, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public string[] radioCallSign1 { get; set; }
		
		[XmlElementAttribute("radioStationID", Order=131, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public string[] radioStationID1 { get; set; }
		
		[XmlElementAttribute("radioBand", Order=132, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public string[] radioBand1 { get; set; }
		
		[XmlElementAttribute("channelNr", Order=133, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public int[] channelNr1 { get; set; }
		
		[XmlElementAttribute("channelName", Order=134, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public string[] channelName1 { get; set; }
		
		[XmlElementAttribute("scheduledStartTime", Order=135, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public string[] scheduledStartTime1 { get; set; }
		
		[XmlElementAttribute("scheduledEndTime", Order=136, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public string[] scheduledEndTime1 { get; set; }
		
		[XmlElementAttribute("signalStrength", Order=137, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public string[] signalStrength1 { get; set; }
		
		[XmlElementAttribute("signalLocked", Order=138, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public bool[] signalLocked1 { get; set; }
		
		[XmlElementAttribute("tuned", Order=139, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public bool[] tuned1 { get; set; }
		
		[XmlElementAttribute("bookmarkID", Order=140, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public string[] bookmarkID1 { get; set; }
		
		[XmlElementAttribute("bookmarkedObjectID", Order=141, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public string[] bookmarkedObjectID1 { get; set; }
		
		[XmlElementAttribute("deviceUDN", Order=142, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public deviceUDNtype[] deviceUDN1 { get; set; }
		
		[XmlElementAttribute("stateVariableCollection", Order=143, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public stateVariableCollectiontype[] stateVariableCollection1 { get; set; }
		
		[XmlElementAttribute("DVDRegionCode", Order=144, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public int[] DVDRegionCode1 { get; set; }
		
		[XmlElementAttribute("originalTrackNumber", Order=145, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public int[] originalTrackNumber1 { get; set; }
		
		[XmlElementAttribute("toc", Order=146, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public string[] toc1 { get; set; }
		
		[XmlElementAttribute("userAnnotation", Order=147, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
		public string[] userAnnotation1 { get; set; }
		
		[XmlElementAttribute("contributor", Namespace="http://purl.org/dc/elements/1.1/", Order=148)]
		public elementType[] contributor1 { get; set; }
		
		[XmlElementAttribute("creator", Namespace="http://purl.org/dc/elements/1.1/", Order=149)]
		public elementType[] creator1 { get; set; }
		
		[XmlElementAttribute("date", Namespace="http://purl.org/dc/elements/1.1/", Order=150)]
		public elementType[] date1 { get; set; }
		
		[XmlElementAttribute("description", Namespace="http://purl.org/dc/elements/1.1/", Order=151)]
		public elementType[] description1 { get; set; }
		
		[XmlElementAttribute("language", Namespace="http://purl.org/dc/elements/1.1/", Order=152)]
		public elementType[] language1 { get; set; }
		
		[XmlElementAttribute("publisher", Namespace="http://purl.org/dc/elements/1.1/", Order=153)]
		public elementType[] publisher1 { get; set; }
		
		[XmlElementAttribute("relation", Namespace="http://purl.org/dc/elements/1.1/", Order=154)]
		public elementType[] relation1 { get; set; }
		
		[XmlElementAttribute("rights", Namespace="http://purl.org/dc/elements/1.1/", Order=155)]
		public elementType[] rights3 { get; set; }
		
		[XmlElementAttribute("desc", Order=156)]
		public desctype[] desc1 { get; set; }
		
		[XmlElementAttribute("res", Order=157)]
		public restype[] res1 { get; set; }
		
		[XmlAttributeAttribute()]
		public string id { get; set; }
		
		[XmlAttributeAttribute()]
		public string parentID { get; set; }
		
		[XmlAttributeAttribute()]
		public bool restricted { get; set; }
		
		[XmlAttributeAttribute()]
		public bool neverPlayable { get; set; }
		
		[XmlIgnoreAttribute()]
		public bool neverPlayableSpecified { get; set; }
		
		[XmlAttributeAttribute()]
		public string refID { get; set; }
	}
}
