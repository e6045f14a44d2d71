/*
 * Keeps the list of equipment circles and destroys a circle's GameObject when it is removed;
 * Initialization must run before AddEquipmentCircle, which otherwise meets a null list.
 */
using UnityEngine;
using System.Collections.Generic;

[SelectionBase]
public class EquipmentCircles : MonoBehaviour {
	
	public List<EquipmentCircle> assignmentCircles { get; set; }
	
	private Game game;
	
	public void Initialization( Game game ){
		
		this.game = game;
		
		assignmentCircles = new List<EquipmentCircle>();
		
	}
	
	public void AddEquipmentCircle( EquipmentCircle circle ){
		assignmentCircles.Add( circle );
	}
	
	public void RemoveEquipmentCircle( EquipmentCircle circle ){

		// A null or already destroyed circle is ignored.
		if( circle ){
			assignmentCircles.Remove( circle );
			Destroy( circle.gameObject );
		}
	}
}
