/*
 * Value kinds a property-list entry can hold, either scalar or nested.
 */
using UnityEngine;


public enum ISD_PlistValueTypes {
	String,
	Integer,
	Float,
	Boolean,
	Array,
	Dictionary	
}
