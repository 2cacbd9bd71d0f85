/// <summary>
/// Pairs a car with an optional id and a reduced-price selling flag.
/// </summary>
public class CarContainer {
	public Assets.Scripts.Production_line.OfflineIncome.Car car;
	public int? id;
	public bool lowerPrice;

	public CarContainer(Assets.Scripts.Production_line.OfflineIncome.Car car, int? id, bool lower) {
		this.car = car;
		this.id = id;
		lowerPrice = lower;
	}
}
