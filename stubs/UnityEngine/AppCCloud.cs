// Stand-in for the AppCCloud ad and ranking SDK: no such service is reachable; its builder calls
// return the same object and do nothing else.
public class AppCCloud
{
	public enum API { Rank }

	public AppCCloud SetMK_iOS(string mediaKey) { return this; }
	public AppCCloud On(API api) { return this; }
	public AppCCloud Start() { return this; }
}
