/*
 * An empty MonoBehaviour with just a parameterless constructor.
 */
using UnityEngine;
using System.Reflection;

[Obfuscation(Exclude=true)]
public class YXMergerImg: MonoBehaviour{
	

	public  YXMergerImg(){
	}

}
