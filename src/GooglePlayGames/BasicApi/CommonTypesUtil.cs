#if (UNITY_ANDROID || UNITY_IPHONE)

namespace GooglePlayGames.BasicApi {

public class CommonTypesUtil {
    /// <summary>
    /// Returns whether or not status represents a success. Success is defined as doing whatever you
    /// tried to do, either immediately (when the callback is invoked) or
    /// eventually (when the peer became available).
    /// </summary>
    /// <param name="status">A <code>ResponseStatus</code> value.</param>
    public static bool StatusIsSuccess(ResponseStatus status) {
        // using an int comparison to avoid exceptions for switching on values that
        // could be added in the future.
        return ((int)status) > 0;
    }
}
}

#endif
