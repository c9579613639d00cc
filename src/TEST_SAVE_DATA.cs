/*
 * Holds one monster's 2D placement; the defaults are origin, no rotation and unit scale.
 */
using System;
using UnityEngine;

[Serializable]
public class TEST_SAVE_DATA {
	public	float	pos_x;
	public	float	pos_y;
	public	float	rot_z;
	public	float	sca_x;
	public	float	sca_y;
	
	public TEST_SAVE_DATA(){
		pos_x = 0;
		pos_y = 0;
		rot_z = 0;
		sca_x = 1;
		sca_y = 1;
	}
}
