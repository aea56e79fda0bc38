using System;
using System.Xml.Serialization;

namespace mireTec.DLNA.MediaReceiver.Models {
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="container.type", Namespace="urn:schemas-upnp-org:metadata-1-0/DIDL-Lite/")]
    public class containertype {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0, Namespace="http://purl.org/dc/elements/1.1/")]
        public elementType title { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("searchClass", Order=1, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public searchClasstype[] searchClass { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("createClass", Order=2, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public searchClasstype[] createClass { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("writeStatus", Order=3, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public statustype[] writeStatus { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("artist", Order=4, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public personWithRoletype[] artist { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("actor", Order=5, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public personWithRoletype[] actor { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("author", Order=6, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public personWithRoletype[] author { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("producer", Order=7, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] producer { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("director", Order=8, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] director { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("genre", Order=9, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public genretype[] genre { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("album", Order=10, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] album { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("playlist", Order=11, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] playlist { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("albumArtURI", Order=12, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", DataType="anyURI")]
        public string[] albumArtURI { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("artistDiscographyURI", Order=13, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", DataType="anyURI")]
        public string[] artistDiscographyURI { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("lyricsURI", Order=14, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", DataType="anyURI")]
        public string[] lyricsURI { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("storageTotal", Order=15, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public long[] storageTotal { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("storageUsed", Order=16, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public long[] storageUsed { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("storageFree", Order=17, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public long[] storageFree { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("storageMaxPartition", Order=18, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public long[] storageMaxPartition { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("storageMedium", Order=19, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] storageMedium { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("longDescription", Order=20, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] longDescription { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("icon", Order=21, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", DataType="anyURI")]
        public string[] icon { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("region", Order=22, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] region { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("rights", Order=23, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] rights { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("playbackCount", Order=24, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public int[] playbackCount { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("lastPlaybackTime", Order=25, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public System.DateTime[] lastPlaybackTime { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("lastPlaybackPosition", Order=26, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] lastPlaybackPosition { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("recordedStartDateTime", Order=27, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public System.DateTime[] recordedStartDateTime { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("recordedDuration", Order=28, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] recordedDuration { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("recordedDayOfWeek", Order=29, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public dayOfWeekenlen3[] recordedDayOfWeek { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("srsRecordScheduleID", Order=30, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] srsRecordScheduleID { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("srsRecordTaskID", Order=31, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] srsRecordTaskID { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("recordable", Order=32, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public bool[] recordable { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("programTitle", Order=33, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] programTitle { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("seriesTitle", Order=34, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] seriesTitle { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("programID", Order=35, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public programIDtype[] programID { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("seriesID", Order=36, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public programIDtype[] seriesID { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("channelID", Order=37, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public channelIDtype[] channelID { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("episodeCount", Order=38, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public uint[] episodeCount { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("episodeNumber", Order=39, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public uint[] episodeNumber { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("programCode", Order=40, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public programCodetype[] programCode { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("rating", Order=41, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public ratingtype[] rating { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("episodeType", Order=42, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] episodeType { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("channelGroupName", Order=43, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public channelGroupNametype[] channelGroupName { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("callSign", Order=44, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] callSign { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("networkAffiliation", Order=45, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] networkAffiliation { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("serviceProvider", Order=46, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] serviceProvider { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("price", Order=47, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public pricetype[] price { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("payPerView", Order=48, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public bool[] payPerView { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("epgProviderName", Order=49, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] epgProviderName { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dateTimeRange", Order=50, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", DataType="token")]
        public string[] dateTimeRange { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("radioCallSign", Order=51, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] radioCallSign { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("radioStationID", Order=52, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] radioStationID { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("radioBand", Order=53, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] radioBand { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("channelNr", Order=54, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public int[] channelNr { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("channelName", Order=55, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] channelName { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("scheduledStartTime", Order=56, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] scheduledStartTime { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("scheduledEndTime", Order=57, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] scheduledEndTime { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("signalStrength", Order=58, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] signalStrength { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("signalLocked", Order=59, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public bool[] signalLocked { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("tuned", Order=60, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public bool[] tuned { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("bookmarkID", Order=61, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] bookmarkID { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("bookmarkedObjectID", Order=62, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] bookmarkedObjectID { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("deviceUDN", Order=63, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public deviceUDNtype[] deviceUDN { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("stateVariableCollection", Order=64, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public stateVariableCollectiontype[] stateVariableCollection { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DVDRegionCode", Order=65, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public int[] DVDRegionCode { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("originalTrackNumber", Order=66, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public int[] originalTrackNumber { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("toc", Order=67, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] toc { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("userAnnotation", Order=68, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] userAnnotation { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("contributor", Order=69, Namespace="http://purl.org/dc/elements/1.1/")]
        public elementType[] contributor { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("creator", Order=70, Namespace="http://purl.org/dc/elements/1.1/")]
        public elementType[] creator { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("date", Order=71, Namespace="http://purl.org/dc/elements/1.1/")]
        public elementType[] date { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("description", Order=72, Namespace="http://purl.org/dc/elements/1.1/")]
        public elementType[] description { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("language", Order=73, Namespace="http://purl.org/dc/elements/1.1/")]
        public elementType[] language { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("publisher", Order=74, Namespace="http://purl.org/dc/elements/1.1/")]
        public elementType[] publisher { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("relation", Order=75, Namespace="http://purl.org/dc/elements/1.1/")]
        public elementType[] relation { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("rights", Order=76, Namespace="http://purl.org/dc/elements/1.1/")]
        public elementType[] rights1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("desc", Order=77)]
        public desctype[] desc { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("item", Order=78)]
        public itemtype[] item { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("container", Order=79)]
        public containertype[] container { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("res", Order=80)]
        public restype[] res { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=81, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public classtype @class { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("searchClass", Order=82, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public searchClasstype[] searchClass1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("createClass", Order=83, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public searchClasstype[] createClass1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("writeStatus", Order=84, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public statustype[] writeStatus1 { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("artist", Order=85, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public personWithRoletype[] artist1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("actor", Order=86, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public personWithRoletype[] actor1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("author", Order=87, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public personWithRoletype[] author1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("producer", Order=88, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] producer1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("director", Order=89, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] director1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("genre", Order=90, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public genretype[] genre1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("album", Order=91, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] album1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("playlist", Order=92, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] playlist1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("albumArtURI", Order=93, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", DataType="anyURI")]
        public string[] albumArtURI1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("artistDiscographyURI", Order=94, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", DataType="anyURI")]
        public string[] artistDiscographyURI1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("lyricsURI", Order=95, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", DataType="anyURI")]
        public string[] lyricsURI1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("storageTotal", Order=96, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public long[] storageTotal1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("storageUsed", Order=97, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public long[] storageUsed1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("storageFree", Order=98, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public long[] storageFree1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("storageMaxPartition", Order=99, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public long[] storageMaxPartition1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("storageMedium", Order=100, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] storageMedium1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("longDescription", Order=101, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] longDescription1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("icon", Order=102, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", DataType="anyURI")]
        public string[] icon1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("region", Order=103, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] region1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("rights", Order=104, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] rights2 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("playbackCount", Order=105, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public int[] playbackCount1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("lastPlaybackTime", Order=106, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public System.DateTime[] lastPlaybackTime1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("lastPlaybackPosition", Order=107, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] lastPlaybackPosition1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("recordedStartDateTime", Order=108, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public System.DateTime[] recordedStartDateTime1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("recordedDuration", Order=109, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] recordedDuration1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("recordedDayOfWeek", Order=110, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public dayOfWeekenlen3[] recordedDayOfWeek1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("srsRecordScheduleID", Order=111, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] srsRecordScheduleID1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("srsRecordTaskID", Order=112, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] srsRecordTaskID1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("recordable", Order=113, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public bool[] recordable1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("programTitle", Order=114, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] programTitle1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("seriesTitle", Order=115, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] seriesTitle1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("programID", Order=116, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public programIDtype[] programID1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("seriesID", Order=117, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public programIDtype[] seriesID1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("channelID", Order=118, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public channelIDtype[] channelID1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("episodeCount", Order=119, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public uint[] episodeCount1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("episodeNumber", Order=120, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public uint[] episodeNumber1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("programCode", Order=121, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public programCodetype[] programCode1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("rating", Order=122, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public ratingtype[] rating1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("episodeType", Order=123, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] episodeType1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("channelGroupName", Order=124, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public channelGroupNametype[] channelGroupName1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("callSign", Order=125, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] callSign1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("networkAffiliation", Order=126, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] networkAffiliation1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("serviceProvider", Order=127, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] serviceProvider1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("price", Order=128, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public pricetype[] price1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("payPerView", Order=129, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public bool[] payPerView1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("epgProviderName", Order=130, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] epgProviderName1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dateTimeRange", Order=131, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", DataType="token")]
        public string[] dateTimeRange1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("radioCallSign", Order=132, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] radioCallSign1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("radioStationID", Order=133, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] radioStationID1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("radioBand", Order=134, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] radioBand1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("channelNr", Order=135, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public int[] channelNr1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("channelName", Order=136, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] channelName1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("scheduledStartTime", Order=137, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] scheduledStartTime1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("scheduledEndTime", Order=138, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] scheduledEndTime1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("signalStrength", Order=139, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] signalStrength1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("signalLocked", Order=140, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public bool[] signalLocked1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("tuned", Order=141, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public bool[] tuned1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("bookmarkID", Order=142, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] bookmarkID1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("bookmarkedObjectID", Order=143, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] bookmarkedObjectID1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("deviceUDN", Order=144, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public deviceUDNtype[] deviceUDN1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("stateVariableCollection", Order=145, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public stateVariableCollectiontype[] stateVariableCollection1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DVDRegionCode", Order=146, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public int[] DVDRegionCode1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("originalTrackNumber", Order=147, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public int[] originalTrackNumber1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("toc", Order=148, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] toc1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("userAnnotation", Order=149, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
        public string[] userAnnotation1 { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("contributor", Order=150, Namespace="http://purl.org/dc/elements/1.1/")]
        public elementType[] contributor1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("creator", Order=151, Namespace="http://purl.org/dc/elements/1.1/")]
        public elementType[] creator1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("date", Order=152, Namespace="http://purl.org/dc/elements/1.1/")]
        public elementType[] date1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("description", Order=153, Namespace="http://purl.org/dc/elements/1.1/")]
        public elementType[] description1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("language", Order=154, Namespace="http://purl.org/dc/elements/1.1/")]
        public elementType[] language1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("publisher", Order=155, Namespace="http://purl.org/dc/elements/1.1/")]
        public elementType[] publisher1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("relation", Order=156, Namespace="http://purl.org/dc/elements/1.1/")]
        public elementType[] relation1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("rights", Order=157, Namespace="http://purl.org/dc/elements/1.1/")]
        public elementType[] rights3 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("desc", Order=158)]
        public desctype[] desc1 { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("item", Order=159)]
        public itemtype[] item1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("container", Order=160)]
        public containertype[] container1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("res", Order=161)]
        public restype[] res1 { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string parentID { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool restricted { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool neverPlayable { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool neverPlayableSpecified { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool searchable { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool searchableSpecified { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint childCount { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool childCountSpecified { get; set; }
    }
}
