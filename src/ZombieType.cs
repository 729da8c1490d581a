/// <summary>
/// Kinds a zombie can be, held in each zombie's Ztype field.
/// </summary>
public enum ZombieType
{
	HealthPZ,
	DiffusePZ,
	NitroPZ,
	ShieldPZ,
	TimePZ,
	BlasterZ,
	FireZ,
	DeformZ,
	NormalEnenmy,
	RunnerZ
}
