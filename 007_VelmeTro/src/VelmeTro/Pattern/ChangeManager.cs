/*
 * Keeps a list of observers for one owning subject and, on Update, notifies each of them whenever
 * the subject's Status differs from the last value seen. The notify pass repeats until Status
 * stops changing, and a flag makes any Update call made during notification return at once.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace VelmeTro.Pattern
{
	public class ChangeManager
	{
		private Subject				OwnerSubject;		
		private ArrayList			ObserverList;
		private ulong				LastSubjectStaus;
		private bool				bUpdateInProgress;

		public ChangeManager( Subject Subject)
		{
			OwnerSubject = Subject;
			ObserverList = new ArrayList();
			LastSubjectStaus = 0;
			bUpdateInProgress = false;
		}

		public bool AddObserver( SubjectID ID, Observer NewObserver)
		{
			// An observer is accepted only through an ID belonging to this manager; adding one
			// that is already listed still reports success.
			if ( ID.ChangeManager != this)
				return false;
			
			if (ObserverList.Contains(NewObserver))
				return true;
			
			ObserverList.Add( NewObserver );
			return true;
		}

		public bool RemoveObserver( SubjectID ID, Observer Observer)
		{
			if ( ObserverList.Contains( Observer) == false)
				return true;

			ObserverList.Remove( Observer );
			return true;
		}

		public void Update()
		{
			// A nested call made while observers are being notified returns here; the outer loop
			// picks up any Status change it caused on its next pass.
			if ( bUpdateInProgress)
				return;
			bUpdateInProgress = true;

			bool bLoop = true;
			do
			{
				if ( LastSubjectStaus != OwnerSubject.Status)
				{
					LastSubjectStaus = OwnerSubject.Status;
					
					foreach ( Observer Obs in ObserverList)
					{
						Obs.OnChangeManagerUpdate();
					}

				}
				else
					bLoop = false;

			}while (bLoop);
 
			bUpdateInProgress = false;
		}
	}

}
