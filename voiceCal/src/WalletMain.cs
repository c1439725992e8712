namespace voiceCal
{
	using System;

	/// <summary>
	/// The wallet sits behind the password: nothing in it is held back as private.
	/// </summary>
	public class WalletMain : ListScreen
	{
		public WalletMain(VCal calMainIn)
			: base(calMainIn, "Wallet", "SELECT item, 'N' FROM Wallet", 5, 0, 0, 1, 2, 3)
		{
		}

		public void WalletMain_Load(object sender, System.EventArgs e)
		{
			this.fill();
		}
	}
}
