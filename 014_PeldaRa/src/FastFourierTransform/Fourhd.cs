using System;
using System.Collections;
using System.IO;

namespace PeldaRa.FastFourierTransform
{
	public class Fourhd
	{
		public Fourhd() {}

		public void fourhd(string inputFile, UInt64[] lengths, int isign, string outputFile) {
			Fourn f=new Fourn();

			// An array to store our number string from the file.
			ArrayList numberList=new ArrayList(1);

			// Store file into a string
			string str;
			StreamReader sr=new StreamReader(inputFile);
			str = sr.ReadToEnd();
			sr.Close();

			// Convert our single string into a character array
			char[] charArr=str.ToCharArray();

			string tmp;

			// Parse individual numbers out of our string
			// by searching for consecutive sets of numbers
			// (no decimals or spaces allowed)
			for (int i=0;i<charArr.Length;i++) {
				tmp="";
				for (;i<charArr.Length
					 && (charArr[i]=='0'
					 || charArr[i]=='1'
					 || charArr[i]=='2'
					 || charArr[i]=='3'
					 || charArr[i]=='4'
					 || charArr[i]=='5'
					 || charArr[i]=='6'
					 || charArr[i]=='7'
					 || charArr[i]=='8'
					 || charArr[i]=='9');i++){
					tmp += System.Convert.ToString(charArr[i]);
				}

				// Ignore empty strings
				if (tmp!="") numberList.Add(tmp);
			}

			// Calculate the size of our total array
			UInt64 size=1;
			foreach (UInt64 item in lengths) {
				size *= item;
			}

			// Convert our list to a number array
			double[] nums=new double[2*size];
			int j=0;
			foreach (object i in numberList) {
				nums[j++]=System.Convert.ToDouble(i);
			}

			// Our main calculation
			f.fourn(nums, lengths, lengths.Length, isign);

			// Write results to file
			StreamWriter sw=new StreamWriter(outputFile);
			foreach (object x in nums) {
				double y=(double) x;
				// Write our number string to our file
				sw.WriteLine(System.Convert.ToString(y) +"\t");
			}
			sw.Close();

		} // fourhd
	} // Fourhd class
}
