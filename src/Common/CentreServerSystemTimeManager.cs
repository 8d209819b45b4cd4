/*
 * A SystemTimeManager subclass that adds nothing and only calls the base constructor.
 */
using System;
using IFix;
using Random = UnityEngine.Random;

namespace com.bribevex.Common
{
	public class CentreServerSystemTimeManager : SystemTimeManager
	{	

		public CentreServerSystemTimeManager():base()
		{
		   
		}
       
    }
}
