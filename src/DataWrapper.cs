/// <summary>
/// Reads what the opponent sends: its speed, a float in BitConverter's bytes.
/// </summary>
public class DataWrapper {

	public float UnwrapData (byte[] data) {
		return System.BitConverter.ToSingle (data, 0);
	}
}
