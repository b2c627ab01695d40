/// <summary>
/// Material tags for recipe components. Members are numbered from zero in declaration order, so
/// inserting a member shifts every later value.
/// </summary>
public enum RecipeComponentTag
{
	UncutJemstone,
	Metal,
	Wood,
	Stone,
	Sharp,
	Oil,
	Pelt,
	Fabric,
	MonsterHide,
	FireStarter,
	DeerPelt,
	GiantMonsterHide,
	HealingHerb,
	PoisonHerb,
	Fiber,
	FireResistHerb,
	Ironite,
	PristinePelt,
	Hardwood,
	Hardstone,
	ThornVine,
	Silver,
	Topaz,
	Ruby,
	Diamond,
	PirateHullDeed,
	PirateHelmDeed,
	PirateSailDeed,
	PirateRudderDeed
}
