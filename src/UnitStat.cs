/// <summary>
/// Stats a unit can hold. Numeric values follow declaration order from zero, so inserting or
/// reordering members changes the values of every member after them.
/// </summary>
public enum UnitStat
{
	MaxHealth,
	Health,
	Weight,
	MaxWeightSpeedReduction,
	Food,
	MaxFood,
	CombatStaminaRegenRate,
	CombatStaminaRecoveryDuration,
	CombatStaminaExhaustionDuration,
	Armor,
	SlashArmor,
	PierceArmor,
	PickArmor,
	AxeArmor,
	SpecialStamina,
	BluntArmor,
	HeatResist,
	ColdResist,
	PhysicalArmor,
	CombatStamina,
	MaxCombatStamina,
	CritChance,
	CritMultiplier,
	Strength,
	ExplosionArmor,
	Stunned,
	Fishing,
	PoisonResistance,
	HealthRegeneration
}
