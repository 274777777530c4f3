/*
 * Replays a recorded event stream, stored as numbered .dat files, against an ITestRecordRunner.
 * Init loads a whole file into memory, reads its start timestamp and hash, then parses RecordEntry
 * items until the end. For files after the first, it also reads the previous file's start
 * timestamp to get the pause between sessions. ReadLoop first waits out that pause while pumping
 * frames, then feeds entries in order, keeping their recorded spacing and retrying entries the
 * runner rejects. The static Waiting flag is shared by every instance and holds all readers back
 * while set.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using System.Net.Sockets;
using TormeTo.Protocol;


namespace PrilaVik.TestClient
{
	public class TestReader
	{
		static bool waiting = false;
		/// <summary>
		/// Any set, even to the same value, resets lastWait, so WaitTimeString reports time since
		/// the last set.
		/// </summary>
		public static bool Waiting { 
			get { return waiting; } 
			set {
				lastWait = DateTime.Now;
				waiting = value; }
		}
		
		static DateTime lastWait = DateTime.Now;
		
		public static string WaitTimeString 
		{
			get {return (DateTime.Now - lastWait).TotalMilliseconds+" ms";}
		}
		
		List<RecordEntry> entrys;
		byte[] data;
		MessageReader msgReader;
		
		//calculated variables
		DateTime startTime;
		
		//file information variables
		int id;
		
		ulong delayedTime = 0;
		
		public ulong DelayedTime
		{
			get { return delayedTime; }
		}
		
		string fName;
		
		internal int minDelay = 10; // minimum delay per event
		/// <summary>
		/// Extra milliseconds added to each entry's recorded gap; SetTiming replaces it and
		/// minDelay.
		/// </summary>
		internal int delayAdd = 0;
		/// <summary>
		/// EventTime of the last executed entry; it starts at 0, so the first entry waits its full
		/// EventTime plus delayAdd.
		/// </summary>
		uint lastStoredTime = 0;
		
		public uint EventCount {
			get { return (uint)entrys.Count; }
		}
		
		string hash = "";
		
		public string Hash { get { return hash; } }
		ITestRecordRunner runner;
		
		internal TestReader(string fileName, ITestRecordRunner runner) 
		{
			this.runner = runner;
			Init(fileName, 1);
		}
		
		public TestReader(string fileName, int id, ITestRecordRunner runner) 
		{
			this.runner = runner;
			Init(fileName, id);
		}
		
		public int Id {
			get { return id; }
		}
		
		void Init (string fileName, int id)
		{
			Waiting = false;
			
			this.hash = "";
			this.fName = fileName;
			this.id = id;
			
			startTime = DateTime.Now;
			
			DateTime prevStartTime = DateTime.Now;
			
			entrys = new List<RecordEntry>();
			DateTime thisStartTime = DateTime.Now;
			
			// The file for an id is fileName_id.dat, e.g. "run", 2 gives "run_2.dat";
			// FileMode.Open throws if it does not exist.
			using ( FileStream file = new FileStream(DataFileName(fileName, id), FileMode.Open)) 
			{
				using (BinaryReader reader = new BinaryReader(file))
				{
					//step1 : fileSize, number of events and other basic data
					int size = (int)file.Length;
					
					data = new byte[size];
					file.Read(data, 0, size);
					file.Close();
					
					msgReader = MessageReader.FromByteArray(data);
					
					long startFileTime = msgReader.read_int64();
					
					hash = msgReader.read_String();
					
					thisStartTime = new DateTime(startFileTime);
					
					//step2 : read events
					while (msgReader.getPosition() < size) {
						
						// Each RecordEntry consumes its own bytes from msgReader, so the loop ends
						// when the position reaches the file length.
						var re = new RecordEntry(msgReader);
						entrys.Add(re);
					}
				}
			}
			
			
			if (id > 1) 
			{
				//step3 : read delay time from previous stream
				using ( FileStream file = new FileStream(DataFileName(fileName, id-1), FileMode.Open)) 
				{
					using (BinaryReader reader = new BinaryReader(file))
					{
						// Only the previous file's leading int64 is needed; if this file started 5
						// s after it, delayedTime is 5000.
						long startFileTime = reader.ReadInt64();
						
						prevStartTime = new DateTime(startFileTime);
						
						delayedTime = (ulong)(thisStartTime - prevStartTime).TotalMilliseconds;
					}
					
					file.Close();
				}
				
			}
			else {
				delayedTime = 0;
			}
		}
		
		public static string DataFileName (string fileName, int id)
		{
			return fileName+"_"+id+".dat";
		}
		
		public void SetTiming (int minDelay, int delayAdd)
		{
			this.minDelay = minDelay;
			this.delayAdd = delayAdd;
		}
		
		public void ReadLoop () 
		{
			startTime = DateTime.Now;
			
			if (delayedTime != 0) {
				Console.WriteLine("waiting "+delayedTime+" miliseconds between sessions.");
				while (delayedTime > (DateTime.Now - startTime).TotalMilliseconds) {
					runner.DoFrames();
					Thread.Sleep(100);
				}
			}
			
			startTime = DateTime.Now;
			
			DateTime diffTime = DateTime.Now;
			DateTime waitStartTime = DateTime.Now;
			bool waiting = false;
			
			while (entrys.Count > 0) {
				runner.DoFrames();
				uint diff = (uint)(DateTime.Now-diffTime).TotalMilliseconds;
				
				RecordEntry re = entrys[0];
				
				// An entry fires once the time since the last execution reaches delayAdd plus its
				// gap from lastStoredTime and at least minDelay, and no reader is globally held;
				// e.g. lastStoredTime 1000, EventTime 1300, delayAdd 0 fires after 300 ms.
				if (diff >= delayAdd+re.EventTime-lastStoredTime && diff >= minDelay && !Waiting) 
				{
					//wait more after waiting once
					int preWaitAdd = 0;
					if (waiting) {
						// Milliseconds since this entry was first rejected, passed to the runner
						// on each retry.
						preWaitAdd = (int)(DateTime.Now-waitStartTime).TotalMilliseconds;
					}
					
					
					// Saved so a rejected entry can be replayed from the same read offset.
					int startPos = re.Data.getPosition();
					
					//send event to client
					if (runner.ExecuteEvent(re.Data, preWaitAdd)) {
						waiting = false;
						// Only a successful execution restarts the spacing clock and removes the
						// entry.
						diffTime = DateTime.Now;
						lastStoredTime = re.EventTime;
						entrys.RemoveAt(0);
					}
					else {
						if (!waiting) {
							waiting = true;
							waitStartTime = DateTime.Now;
						}
						
						Thread.Sleep(50);
						re.Data.setPosition(startPos);
					}
				}
				else
					Thread.Sleep (5);
			}
		}
		
		public string EventTimeLeft {
			get { 
				// Estimates from the last entry's EventTime relative to lastStoredTime, rounded to
				// whole seconds.
				if (entrys.Count > 0) 
					return Math.Round((delayAdd+entrys[entrys.Count-1].EventTime-lastStoredTime) / 1000.0).ToString()+" sec"; else
					return "0 sec";
			}
		}
		
		public int EventsLeft {
			get {
				return entrys.Count;
			}
		}
		
		public string TimeUntilNextEvent {
			get {
				return Math.Round((delayAdd+entrys[0].EventTime-lastStoredTime) / 1000.0).ToString()+" sec";
			}
		}

		public bool HasFollowUp {
			get {
				// True when the next-numbered file exists, so another session can follow this one.
				return System.IO.File.Exists (DataFileName (fName, id + 1));
			}
		}
	}
}
