/// <summary>
/// Declares the option, result and status sets passed between the game and its plugins, each a
/// plain int-backed enum with no members of its own. Members without explicit values count up from
/// zero in declaration order, so default(T) is the first member unless numbers are given. Several
/// sets give their numbers out of order or leave gaps, and sets with matching names do not always
/// share values. In this first set Yes is 0 and No is 1.
/// </summary>
public enum AN_Bool
{
    Yes,
    No
}

public enum AN_CameraCaptureType
{
    Thumbnail,
    FullSizePhoto
}

/// <summary>
/// Consumable and NonConsumable hold 0 and 1, as in ISN_InAppType; Subscription (2) has no
/// counterpart there.
/// </summary>
public enum AN_InAppType
{
    Consumable,
    NonConsumable,
    Subscription
}

public enum AN_LicenseRequestResult
{
    RESULT_LICENSED,
    RESULT_RETRY,
    RESULT_NOT_LICENSED,
    ERROR_CHECK_IN_PROGRESS,
    ERROR_INVALID_PACKAGE_NAME,
    ERROR_INVALID_PUBLIC_KEY,
    ERROR_MISSING_PERMISSION,
    ERROR_NON_MATCHING_UID,
    ERROR_NOT_MARKET_MANAGED,
    ERROR_UNKNOWN
}

public enum AN_PermissionState
{
    /// <summary>
    /// GRANTED is 0, so default(AN_PermissionState) reads as granted; DENIED is -1.
    /// </summary>
    PERMISSION_GRANTED = 0,
    PERMISSION_DENIED = -1
}

public enum AN_PlusBtnAnnotation
{
    ANNOTATION_NONE,
    ANNOTATION_BUBBLE,
    ANNOTATION_INLINE
}

public enum AN_PlusBtnSize
{
    SIZE_SMALL,
    SIZE_MEDIUM,
    SIZE_TALL,
    SIZE_STANDARD
}

public enum AN_PushNotificationService
{
    Google,
    OneSignal,
    Parse
}

public enum AN_SoomlaEventType
{
    /// <summary>
    /// Numbering starts at 1, so 0 names no member; the values match ISN_SoomlaEvent one for one,
    /// for example 4 for the failed case in both.
    /// </summary>
    SOOMLA_EVENT_STARTED = 1,
    SOOMLA_EVENT_FINISHED = 2,
    SOOMLA_EVENT_CNACELED = 3,
    SOOMLA_EVENT_FAILED = 4
}

public enum AN_SoomlaSocialProvider
{
    /// <summary>
    /// Starts at 1, so a zero value names no provider.
    /// </summary>
    FACEBOOK = 1,
    TWITTER = 2,
    GOOGLE = 3,
    INSTAGRAM = 4
}

public enum AdroidActivityResultCodes
{
    /// <summary>
    /// OK is -1 and CANCELED is 0, so a zeroed value reads as canceled; GP_GamesActivityResultCodes
    /// opens with the same three numbers.
    /// </summary>
    RESULT_OK = -1,
    RESULT_CANCELED = 0,
    RESULT_FIRST_USER = 1
}

public enum AndroidCameraImageFormat
{
    JPG,
    PNG
}

public enum AndroidDialogResult
{
    /// <summary>
    /// YES through DECLINED hold 0 to 4 as in IOSDialogResult; CLOSED (5) exists only here.
    /// </summary>
    YES,
    NO,
    RATED,
    REMIND,
    DECLINED,
    CLOSED
}

public enum FB_AppRequestState
{
    Pending,
    Deleted
}

public enum FB_Gender
{
    Male = 1,
    Female = 2
}

public enum FB_HttpMethod
{
    GET,
    POST,
    DELETE
}

public enum FB_PermissionStatus
{
    Granted,
    Declined
}

public enum FB_ProfileImageSize
{
    /// <summary>
    /// The members are lowercase, so ToString() yields the lowercase names as written.
    /// </summary>
    large,
    normal,
    small,
    square
}

public enum FB_RequestActionType
{
    Send,
    AskFor,
    Turn,
    Undefined
}

public enum GADBannerSize
{
    /// <summary>
    /// Sizes count from 1; zero names no size.
    /// </summary>
    BANNER = 1,
    SMART_BANNER = 2,
    FULL_BANNER = 3,
    LEADERBOARD = 4,
    MEDIUM_RECTANGLE = 5
}

public enum GADInAppResolution
{
    RESOLUTION_SUCCESS,
    RESOLUTION_FAILURE,
    RESOLUTION_INVALID_PRODUCT,
    RESOLUTION_CANCELLED
}

public enum GK_CollectionType
{
    /// <summary>
    /// GLOBAL is 1 and FRIENDS is 0, the reverse of GPCollectionType, so casting a number from one
    /// set to the other swaps the meaning.
    /// </summary>
    GLOBAL = 1,
    FRIENDS = 0
}

public enum GK_InviteRecipientResponse
{
    Accepted,
    Declined,
    Failed,
    Incompatible,
    UnableToConnect,
    NoAnswer
}

public enum GK_MatchSendDataMode
{
    RELIABLE,
    UNRELIABLE
}

public enum GK_MatchType
{
    TurnBased,
    RealTime
}

public enum GK_PhotoSize
{
    GKPhotoSizeSmall,
    GKPhotoSizeNormal
}

public enum GK_PlayerConnectionState
{
    Unknown,
    Connected,
    Disconnected
}

public enum GK_TimeSpan
{
    /// <summary>
    /// TODAY 0, WEEK 1 and ALL_TIME 2 match GPBoardTimeSpan number for number, although they are
    /// listed in reverse; the default is TODAY.
    /// </summary>
    ALL_TIME = 2,
    WEEK = 1,
    TODAY = 0
}

public enum GK_TurnBasedMatchStatus
{
    Unknown,
    Open,
    Ended,
    Matching
}

public enum GK_TurnBasedParticipantStatus
{
    Unknown,
    Invited,
    Declined,
    Matching,
    Active,
    Done
}

public enum GPAchievementState
{
    STATE_UNLOCKED,
    STATE_REVEALED,
    STATE_HIDDEN
}

public enum GPAchievementType
{
    TYPE_STANDARD,
    TYPE_INCREMENTAL
}

public enum GPBoardTimeSpan
{
    ALL_TIME = 2,
    WEEK = 1,
    TODAY = 0
}

public enum GPCollectionType
{
    GLOBAL,
    FRIENDS
}

public enum GPConnectionState
{
    STATE_UNCONFIGURED,
    STATE_DISCONNECTED,
    STATE_CONNECTING,
    STATE_CONNECTED
}

public enum GPGameRequestType
{
    TYPE_GIFT = 1,
    TYPE_WISH = 2
}

public enum GPLogLevel
{
    /// <summary>
    /// Declaration order gives VERBOSE 0 through ERROR 3, so comparing the numbers orders the
    /// levels.
    /// </summary>
    VERBOSE,
    INFO,
    WARNING,
    ERROR
}

public enum GP_AppStateStatusCodes
{
    STATUS_OK = 0,
    STATUS_INTERNAL_ERROR = 1,
    STATUS_CLIENT_RECONNECT_REQUIRED = 2,
    STATUS_NETWORK_ERROR_STALE_DATA = 3,
    STATUS_NETWORK_ERROR_NO_DATA = 4,
    STATUS_NETWORK_ERROR_OPERATION_DEFERRED = 5,
    STATUS_NETWORK_ERROR_OPERATION_FAILED = 6,
    STATUS_DEVELOPER_ERROR = 7,
    /// <summary>
    /// 8 to 13 and 16 to 1999 are unnamed; such a number still casts to this type, but
    /// Enum.IsDefined returns false for it.
    /// </summary>
    STATUS_INTERRUPTED = 14,
    STATUS_TIMEOUT = 15,
    STATUS_WRITE_OUT_OF_DATE_VERSION = 2000,
    STATUS_WRITE_SIZE_EXCEEDED = 2001,
    STATUS_STATE_KEY_NOT_FOUND = 2002,
    STATUS_STATE_KEY_LIMIT_EXCEEDED = 2003
}

public enum GP_GamesActivityResultCodes
{
    RESULT_OK = -1,
    RESULT_CANCELED = 0,
    RESULT_FIRST_USER = 1,
    RESULT_RECONNECT_REQUIRED = 10001,
    RESULT_SIGN_IN_FAILED = 10002,
    RESULT_LICENSE_FAILED = 10003,
    RESULT_APP_MISCONFIGURED = 10004,
    RESULT_LEFT_ROOM = 10005,
    RESULT_NETWORK_FAILURE = 10006,
    RESULT_SEND_REQUEST_FAILED = 10007,
    RESULT_INVALID_ROOM = 10008
}

public enum GP_InvitationType
{
    INVITATION_TYPE_REAL_TIME,
    INVITATION_TYPE_TURN_BASED
}

public enum GP_PlayServicesStatus
{
    SUCCESS = 0,
    SERVICE_MISSING = 1,
    /// <summary>
    /// SERVICE_UPDATING (18) is listed before 2; Enum.GetValues returns members sorted by value,
    /// not by declaration order.
    /// </summary>
    SERVICE_UPDATING = 18,
    SERVICE_VERSION_UPDATE_REQUIRED = 2,
    SERVICE_DISABLED = 3,
    SERVICE_INVALID = 9
}

public enum GP_QuestSortOrder
{
    SORT_ORDER_RECENTLY_UPDATED_FIRST,
    SORT_ORDER_ENDING_SOON_FIRST
}

public enum GP_QuestState
{
    /// <summary>
    /// States count from 1; 0 is unnamed.
    /// </summary>
    STATE_UPCOMING = 1,
    STATE_OPEN = 2,
    STATE_ACCEPTED = 3,
    STATE_COMPLETED = 4,
    STATE_EXPIRED = 5,
    STATE_FAILED = 6
}

public enum GP_RTM_MessageType
{
    Reliable,
    Unreliable
}

public enum GP_RTM_PackageType
{
    RELIABLE,
    UNRELIABLE
}

public enum GP_RTM_ParticipantStatus
{
    STATUS_NOT_INVITED_YET,
    STATUS_INVITED,
    STATUS_JOINED,
    STATUS_DECLINED,
    STATUS_LEFT,
    STATUS_FINISHED,
    STATUS_UNRESPONSIVE
}

public enum GP_RTM_RoomStatus
{
    /// <summary>
    /// ROOM_VARIANT_DEFAULT is -1, while default(GP_RTM_RoomStatus) is ROOM_STATUS_INVITING (0).
    /// </summary>
    ROOM_VARIANT_DEFAULT = -1,
    ROOM_STATUS_INVITING = 0,
    ROOM_STATUS_AUTO_MATCHING = 1,
    ROOM_STATUS_CONNECTING = 2,
    ROOM_STATUS_ACTIVE = 3
}

public enum GP_TBM_MatchStatus
{
    MATCH_STATUS_AUTO_MATCHING,
    MATCH_STATUS_ACTIVE,
    MATCH_STATUS_COMPLETE,
    MATCH_STATUS_EXPIRED,
    MATCH_STATUS_CANCELED
}

public enum GP_TBM_MatchTurnStatus
{
    MATCH_TURN_STATUS_INVITED,
    MATCH_TURN_STATUS_MY_TURN,
    MATCH_TURN_STATUS_THEIR_TURN,
    MATCH_TURN_STATUS_COMPLETE
}

public enum GP_TBM_MatchesSortOrder
{
    SORT_ORDER_MOST_RECENT_FIRST,
    SORT_ORDER_SOCIAL_AGGREGATION
}

public enum GP_TBM_ParticipantResult
{
    /// <summary>
    /// UNINITIALIZED is -1, so a zeroed field reads as MATCH_RESULT_WIN, not as uninitialized.
    /// </summary>
    MATCH_RESULT_UNINITIALIZED = -1,
    MATCH_RESULT_WIN = 0,
    MATCH_RESULT_LOSS = 1,
    MATCH_RESULT_TIE = 2,
    MATCH_RESULT_NONE = 3,
    MATCH_RESULT_DISCONNECT = 4,
    MATCH_RESULT_DISAGREED = 5
}

public enum GoogleGender
{
    Unknown,
    Male,
    Female
}

public enum GooglePurchaseState
{
    PURCHASED,
    CANCELED,
    REFUNDED
}

public enum IOSDateTimePickerMode
{
    /// <summary>
    /// Modes count from 1; 0 is unnamed.
    /// </summary>
    Time = 1,
    Date = 2,
    DateAndTime = 3,
    CountdownTimer = 4
}

public enum IOSDialogResult
{
    YES,
    NO,
    RATED,
    REMIND,
    DECLINED
}

public enum IOSGalleryLoadImageFormat
{
    PNG,
    JPEG
}

public enum ISD_PlistValueTypes
{
    String,
    Integer,
    Float,
    Boolean,
    Array,
    Dictionary
}

public enum ISN_Bool
{
    Yes,
    No
}

public enum ISN_ImageSource
{
    Library,
    Album,
    Camera
}

public enum ISN_InAppType
{
    Consumable,
    NonConsumable
}

public enum ISN_InterfaceIdiom
{
    /// <summary>
    /// Undefined is -1 and listed last; default(ISN_InterfaceIdiom) is Phone.
    /// </summary>
    Phone = 0,
    Pad = 1,
    Undefined = -1
}

public enum ISN_SoomlaAction
{
    UPDATE_STATUS,
    UPDATE_STORY,
    UPLOAD_IMAGE,
    GET_CONTACTS,
    GET_FEED
}

public enum ISN_SoomlaEvent
{
    STARTED = 1,
    FINISHED = 2,
    CANCELLED = 3,
    FAILED = 4
}

public enum InAppPurchaseState
{
    Purchased,
    Failed,
    Deferred,
    Restored
}

public enum InstagramPostResult
{
    RESULT_OK,
    NO_APPLICATION_INSTALLED,
    USER_CANCELLED,
    SYSTEM_VERSION_ERROR,
    INTERNAL_EXCEPTION
}

public enum MP_MusicPlaybackState
{
    Stopped,
    Playing,
    Paused,
    MPMInterrupted,
    SeekingForward,
    SeekingBackward
}

public enum MP_MusicRepeatMode
{
    /// <summary>
    /// Default is 0 here and in MP_MusicShuffleMode, so an unset field means Default, not None or
    /// Off.
    /// </summary>
    Default,
    None,
    One,
    All
}

public enum MP_MusicShuffleMode
{
    Default,
    Off,
    Songs,
    Albums
}

public enum ScreenPosition
{
    /// <summary>
    /// The nine positions form a 3 by 3 grid in row order, so value = row * 3 + column; LowerRight
    /// is 2 * 3 + 2 = 8.
    /// </summary>
    UpperLeft,
    UpperMiddle,
    UpperRight,
    Left,
    Middle,
    Right,
    LowerLeft,
    LowerMiddle,
    LowerRight
}

public enum iAdGravity
{
    /// <summary>
    /// TOP is 0, so an unset gravity means TOP.
    /// </summary>
    TOP,
    BOTTOM
}
