/// <summary>
/// What something costs: an amount of one currency.
/// </summary>
public class Price {
	public CurrencyID currency;
	public int value;

	public Price(CurrencyID currency, int value) {
		this.currency = currency;
		this.value = value;
	}
}
