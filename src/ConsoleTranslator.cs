/*
 * Parses one line typed into the console and routes it. "help" lists Database's name tables, a
 * single bare word reads a variable, a name and value split by one space or '=' set a variable,
 * and name(args) calls a function with comma-split arguments. The line is cut into chunks at every
 * space, parenthesis and '='. The counts of chunks and separators decide which path runs, and
 * results and errors go back through Console.Write.
 */
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;

namespace Pixelz
{
    class ConsoleTranslator
    {
        public static void Execute(string line)
        {
            // Only the exact lowercase word matches. "Help" falls through to the parser and is
            // read as a variable name.
            if(line=="help")
            {
                Console.Write("-----Functions-----", CInType.Message);
                Console.Write("", CInType.Message);
                for(int i=0;i<Database.functions.Count;i++)
                {
                    Console.Write(Database.functions[i], CInType.Message);
                }
                Console.Write("", CInType.Message);
                Console.Write("", CInType.Message);
                Console.Write("-----Settable Variables-----", CInType.Message);
                Console.Write("", CInType.Message);
                for (int i = 0; i < Database.sVars.Count; i++)
                {
                    Console.Write(Database.sVars[i], CInType.Message);
                }
                Console.Write("", CInType.Message);
                Console.Write("", CInType.Message);
                Console.Write("-----Gettable Variables-----", CInType.Message);
                Console.Write("", CInType.Message);
                for (int i = 0; i < Database.gVars.Count; i++)
                {
                    Console.Write(Database.gVars[i], CInType.Message);
                }
            }
            else
            {
                List<string> chunks = new List<string>();
                List<char> separators = new List<char>();

                int lastChunkStart = 0;

                // Running one step past the end flushes the last chunk. Each separator closes a
                // chunk even when that chunk is empty. For example, "new(3,4)" gives chunks "new"
                // and "3,4" with separators '(' and ')', and the empty text after ')' is dropped.
                for(int i = 0; i < line.Length+1; i++)
                {
                    if(i==line.Length)
                    {
                        if(lastChunkStart!=i)
                        {
                            chunks.Add(line.Substring(lastChunkStart, i - lastChunkStart));
                        }
                    }
                    else if(line[i] == ' ' || line[i]== '(' || line[i]==')' || line[i]=='=')
                    {
                        separators.Add(line[i]);
                        chunks.Add(line.Substring(lastChunkStart, i - lastChunkStart));
                        lastChunkStart = i + 1;
                    }
                }

                // One word with no separator is a read, as in "tool". An empty line gives 0 chunks
                // and 0 separators and reaches the final error instead.
                if (chunks.Count==1 && separators.Count==0)
                {
                    string value = Database.getVariable(chunks[0]);

                    // getVariable marks an unknown name with this fixed text rather than null.
                    if (value != "THEREISNOVARIABLE")
                    {
                        Console.Write(chunks[0] + " = " + value, CInType.Variable);
                    }
                    else
                    {
                        Console.Write("There is no variable named: " + chunks[0], CInType.Error);
                    }
                }
                else if (chunks.Count == 2)
                {


                    if (separators.Count == 2)
                    {
                        if (separators[0] == '(' && separators[1] == ')')
                        {
                            // With an empty argument list, as in "undo()", chunks[1] is "".
                            // getStringsBetween then returns no items, so numVals is 0.
                            List<string> valueStrings = getStringsBetween(chunks[1], ',');

                            // Only the function name is lowercased. Database matches lowercase
                            // names, so "SetPrimary(1,2,3,4)" works, while the argument text
                            // passes through unchanged.
                            Database.ExecuteFunction(chunks[0].ToLower(), valueStrings, valueStrings.Count);
                        }
                        else
                            Console.Write("Cannot Execute: " + line + "(2 chunks, 2 seperators, not function)", CInType.Error);
                    }
                    else if (separators.Count == 1)
                    {
                        // A space or '=' separates the name from the value. "tool pencil" and
                        // "tool=pencil" set the tool, and "tool = pencil" gives 4 chunks and is
                        // rejected.
                        if (separators[0] == ' ' || separators[0] == '=')
                        {
                            // A false return also covers a known name given a rejected value, such
                            // as "showgrid maybe". That case is reported here as a variable that
                            // cannot be found.
                            if (Database.setVariable(chunks[0].ToLower(), chunks[1]))
                            {
                                Console.Write("Success!: " + chunks[0] + " = " + chunks[1], CInType.Success);
                            }
                            else
                            {
                                Console.Write("Cannot find variable: " + chunks[0], CInType.Error);
                            }
                        }
                        else
                            Console.Write("Cannot Execute: " + line + "(2 chunks, 1 seperator, not setting)", CInType.Error);
                    }
                    else Console.Write("Cannot Execute: " + line + " (2 chunks, too many seperators)", CInType.Error);
                }
                else
                {
                    Console.Write("Cannot Execute: " + line + " (" + chunks.Count + " chunks, " + separators.Count + " seperators)", CInType.Error);
                }
            }
        }

        /// <summary>
        /// Splits line at each separator. Inner empty pieces are kept but a trailing one is not:
        /// "1,,2" gives "1", "", "2"; "1," gives only "1"; "" gives an empty list.
        /// </summary>
        public static List<string> getStringsBetween(string line, char seperator)
        {
            List<string> chunks = new List<string>();

            int lastChunkStart = 0;

            for (int i = 0; i < line.Length+1; i++)
            {
                if (i == line.Length)
                {
                    if (lastChunkStart != i)
                    {
                        chunks.Add(line.Substring(lastChunkStart, i - lastChunkStart));
                    }
                }
                else if (line[i] == seperator)
                {
                    chunks.Add(line.Substring(lastChunkStart, i - lastChunkStart));

                    lastChunkStart = i + 1;
                }
            }

            return chunks;
        }
    }
}
