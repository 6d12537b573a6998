// Stand-in for the phone's share sheet: there is none here, so a post goes nowhere.
public static class SocialConnector {
	public enum ServiceType { TWITTER }

	public static void PostMessage(ServiceType serviceType, string message, string url, string imagePath){
	}
}
