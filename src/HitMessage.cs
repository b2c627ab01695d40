/*
 * A hit's damage is held as a list of tagged power components, along with meta tags, a hit point
 * and a transform. AddPower and SetPower merge into the first component that has the tag, or
 * append a new one, and totals and the description are recomputed from the list on every read. The
 * scaling helpers and RandomizeAndCrit change every component in place. Copy and the + operator
 * build new component objects, so the result does not share components with its sources.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class HitMessage : IDescription {
	[HideInInspector]
	public Vector3 point;
	[HideInInspector]
	public Transform _transform;
	public float totalPower{
		get{
			float totalPower = 0.0f;
			foreach(HitMessageComponent component in components){
				totalPower += component.power;
			}
			return totalPower;
		}
	}
	public List<HitMessageComponent> components = new List<HitMessageComponent>();
	public List<HitMessageMetaTag> metaTags = new List<HitMessageMetaTag>();

	public HitMessage(){
	}
	
	/// <summary>
	/// Returns the power of the first component with this tag, or 0 when no component has it.
	/// </summary>
	public float GetPower(HitMessageTag tag){
		foreach(HitMessageComponent component in components){
			if(component.tag == tag){
				return component.power;
			}
		}
		return 0.0f;
	}
	
	public float GetTotalPower(){
		return totalPower;
	}
	
	public void AddPower(HitMessageTag tag, float power){

		foreach(HitMessageComponent component in components){
			if(component.tag == tag){
				component.power += power;
				return;
			}
		}
		//If unable to find the component to add it to, add a new component
		components.Add(new HitMessageComponent(tag, power));
	}

	/// <summary>
	/// Adds a flat offset to every component rather than scaling it; for example, -2 turns 5 Slash
	/// into 3 Slash.
	/// </summary>
	public void ModifyAll(float power){
		foreach(HitMessageComponent component in components){
			component.power += power;
		}
	}


	/// <summary>
	/// The offset is applied first and the floor second; for example, ModifyAll(-4, 1) on 3 Pierce
	/// gives -1, which is then raised to 1.
	/// </summary>
	public void ModifyAll(float power, float min){
		ModifyAll(power);
		foreach(HitMessageComponent component in components){
			if(component.power < min){
				component.power = min;
			}
		}
	}
	

	public void SetPower(HitMessageTag tag, float power){
		foreach(HitMessageComponent component in components){
			if(component.tag == tag){
				component.power = power;
				return;
			}
		}
		//If unable to find the component to add it to, add a new component
		components.Add(new HitMessageComponent(tag, power));
	}
	
	public void AddPower(HitMessageComponent hitMessageComponent){
		AddPower(hitMessageComponent.tag, hitMessageComponent.power);
	}
	
	public void AddRange(IEnumerable<HitMessageComponent> components){
		foreach(HitMessageComponent component in components){
			AddPower(component);
		}
	}

	
	public string description{
		get{
			string descrip = string.Empty;
			foreach(HitMessageComponent component in components){
				descrip += component.power + " " + component.tag.ToString() + " ";
			}
			return descrip;
		}
	}

	public void ScalePowers(float scalar){
		
		foreach(HitMessageComponent component in components){
			component.power = component.power * scalar;
		}
	}

	/// <summary>
	/// Unlike GetPower and AddPower, this changes every component with the tag, not just the first.
	/// </summary>
	public void ScalePower(HitMessageTag tag, float scalar){
		foreach(HitMessageComponent component in components){
			if(component.tag == tag){
				component.power *= scalar;
			}
		}
	}
	
	public void ScalePhysicalPowers(float scalar){
		ScalePower(HitMessageTag.Axe, scalar);
		ScalePower(HitMessageTag.Blunt, scalar);
		ScalePower(HitMessageTag.Pierce, scalar);
		ScalePower(HitMessageTag.Slash, scalar);
	}
	
	
	/// <summary>
	/// The method returns right after the removal, so the foreach never continues over the changed
	/// list and only the first match is removed.
	/// </summary>
	public void Remove(HitMessageTag tag){
		foreach(HitMessageComponent component in components){
			if(component.tag == tag){
				components.Remove(component);
				return;
			}
		}
	}


	/// <summary>
	/// The loop runs over a snapshot array because removing from components while enumerating it
	/// would throw. Components whose tag is in exclusiveTags are kept and all others are dropped,
	/// so an empty exclusiveTags clears the list.
	/// </summary>
	public void RemoveOthers(IEnumerable<HitMessageTag> exclusiveTags){
		HitMessageComponent[] copy = components.ToArray();
		foreach(HitMessageComponent component in copy){
			bool remove = true;
			foreach(HitMessageTag tag in exclusiveTags){
				if(component.tag == tag){
					remove = false;
					break;
				}
			}
			if(remove){
				components.Remove(component);
			}
		}
	}

	/// <summary>
	/// The crit adds critMultiplier - 1 to the random scale instead of multiplying it; for example,
	/// a roll of 0.8 with multiplier 2 scales by 1.8, not 1.6. Each crit appends the Critical meta
	/// tag, so repeated calls can add it more than once.
	/// </summary>
	public void RandomizeAndCrit(float minScale, float maxScale, float critChance, float critMultiplier){
		//Randomize Total Power
		float power = Random.Range(minScale, maxScale);

		//Crit!
		if(RandomExtensions.Roll(critChance)){
			power += (critMultiplier - 1.0f);
			metaTags.Add(HitMessageMetaTag.Critical);
		}
		ScalePowers(power);
	}

	public void RandomizeAndCrit(){
		RandomizeAndCrit(0.5f, 1.0f, 0.15f, 2.0f);
	}

	public void RandomizeAndCrit(float critChance, float critMultiplier){
		RandomizeAndCrit(0.5f, 1.0f, critChance, critMultiplier);
	}

	public void RandomizeAndCrit(float critChance){
		RandomizeAndCrit(0.5f, 1.0f, critChance, 2.0f);
	}

	/// <summary>
	/// Components are rebuilt through AddPower, so duplicate tags in the source merge into one
	/// component in the copy.
	/// </summary>
	public HitMessage Copy(){
		HitMessage copy = new HitMessage();
		
		//manually deep-copy hitmessage components
		foreach(HitMessageComponent component in components){
			copy.AddPower(component);
		}
		
		//manually deep-copy metatags
		foreach(HitMessageMetaTag tag in metaTags){
			copy.metaTags.Add(tag);
		}

		copy.point = point;
		copy.transform = transform;

		return copy;
	}

	/// <summary>
	/// Returns true only when there is exactly one component and it carries the tag; an empty
	/// message gives false.
	/// </summary>
	public bool IsExclusivelyType(HitMessageTag type){
		if(components.Count == 1){
			if(components[0].tag == type){
				return true;
			}
		}
		return false;
	}

	public Transform transform{
		get{
			return _transform;
		}
		set{
			_transform = value;
		}
	}

	/// <summary>
	/// Components from h1 are copied as they are, duplicates included, while those from h2 are
	/// merged by tag; for example, {5 Slash} + {3 Slash, 2 Blunt} gives {8 Slash, 2 Blunt}. The
	/// point, transform and meta tags are not carried over.
	/// </summary>
	public static HitMessage operator + (HitMessage h1, HitMessage h2){
		HitMessage clone = new HitMessage();
		foreach(HitMessageComponent hmc in h1.components){
			clone.components.Add(new HitMessageComponent(hmc.tag, hmc.power));
		}
		foreach(HitMessageComponent hmc in h2.components){
			clone.AddPower(hmc);
		}
		return clone;
	}
}
