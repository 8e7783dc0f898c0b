/*
 * Internal string list contract over ICollection that adds appending, a membership test,
 * positional insert and removal, and indexed read-write access.
 */
using System.Collections;

using SysaVo.DravoTec.Wrapper.Attributes;


namespace SysaVo.DravoTec.Wrapper
{
		    internal interface ILabelList : ICollection {
		        void Add(string item);
		        bool Contains(string item);
		        void Insert(int index, string item);
		        void RemoveAt(int index);
		        string this[int index]{get;set;}
				
	    };      
	     
}
