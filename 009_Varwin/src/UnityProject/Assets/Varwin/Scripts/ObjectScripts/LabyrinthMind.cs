/*
 * A VarwinObject subclass whose empty Start and Update hooks add no behavior of its own.
 */
using System;
using UnityEngine;
using Varwin;
using Varwin.Data;
using Varwin.Public;
using Varwin.PlatformAdapter;
using Random = System.Random;


namespace Varwin.Types.LabyrinthMind_930e729c29764b999c6c2a3491633a18
{
	public  class LabyrinthMind : VarwinObject
	{
        void Start()
        {
        }

		void Update()
        {
        }
    }
}
