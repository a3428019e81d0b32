// Stands in for the Google Analytics SDK (GoogleAnalyticsV3): StartSession calls are counted.
public class GoogleAnalyticsV3
{
    public static readonly GoogleAnalyticsV3 instance = new GoogleAnalyticsV3();

    public int SessionsStarted { get; private set; }

    public void StartSession() { SessionsStarted++; }
}
