/*
 * Turns a tree of checked file nodes into a flat list of transfer jobs, either for upload or for
 * download. AddEntries walks a selection and builds jobs whose paths are made relative to a prefix
 * and rebased onto a parent node. AddDirectoryEntries walks a tree and emits one job per file
 * object. Both recurse depth-first and append to the caller's list in visiting order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
public static class ItemBuilder
	{
		/// <summary>
		/// Only checked or partially checked nodes produce jobs, but children are always visited.
		/// The same parent and prefix are passed down, so every path stays relative to the original
		/// root.
		/// </summary>
		public static void AddEntries(FileNode node, FileNode parent, string prefix, ActionKind a_taskType, ref List<Job> a_result)
		{
			foreach (FileNode f in node.Objects)
			{
				if (f.IsChecked || f.IsPartiallyChecked)
				{
					if (a_taskType == ActionKind.Upload)
					{
						string relativeFileName = f.Name;
						if (!string.IsNullOrEmpty(prefix))
						{
							// The name is assumed to start with the prefix. The prefix is cut off
							// and any leading local separator trimmed, leaving a relative path
							// that is then rewritten with remote separators.
							relativeFileName = relativeFileName.Remove(0, prefix.Length);
							relativeFileName = relativeFileName.TrimStart(Encoder.LocalSeparator[0]);
							relativeFileName = relativeFileName.Replace(Encoder.LocalSeparator, Encoder.RemoteSeparator);
						}
						PathInfo bucketNameAndPath = new PathInfo(parent.Name);
						// The parent's key without the bucket is used directly as a folder prefix,
						// so it must already end in a separator for the join to be correct.
						string destinationPath = bucketNameAndPath.KeyWithoutBucket + relativeFileName;
						if (f.IsDirectory)
						{
							a_result.Add(new KeyProvider(bucketNameAndPath.BucketName, destinationPath));
						}
						else
						{
							a_result.Add(new FileTask(bucketNameAndPath.BucketName, destinationPath, f.Name) { CreateFolder = true });
						}
					}
					else if (a_taskType == ActionKind.Download)
					{
						string relativePath = f.Name;
						if (!string.IsNullOrEmpty(prefix))
						{
							// The extra character removes the separator that follows the prefix,
							// so the remainder has no leading separator before it is combined with
							// the parent path.
							relativePath = relativePath.Remove(0, prefix.Length + 1);
							relativePath = relativePath.Replace(Encoder.RemoteSeparator, Encoder.LocalSeparator);
						}

						string pathOnDisk = FileInfoReader.Combine(parent.Name, relativePath);
						if (f.IsDirectory)
						{
							if (!f.HasObjects)
							{
								// A directory gets its own entry only when it has no children; a
								// non-empty directory is covered by the entries of its
								// descendants.
								a_result.Add(new PlainEntry(pathOnDisk));
							}
						}
						else
						{
							PathInfo objectPath = new PathInfo(f.Name);
							EntityBase entity = new EntityBase(objectPath.Key)
							{
								StorageClass = (f as DirectoryNode).StorageClass
							};
							a_result.Add(new ReferenceEntry(objectPath.BucketName, entity, pathOnDisk) { MakePublic = f.IsMakePublic });
						}
					}
				}

				if (f.HasObjects)
				{
					AddEntries(f, parent, prefix, a_taskType, ref a_result);
				}
			}
		}

		/// <summary>
		/// The Upload branch builds keys under the node's bucket from each child's root name,
		/// adding the delimiter for directories.
		/// </summary>
		public static void AddDirectoryEntries(FileNode node, ActionKind a_taskType, ref List<Job> a_result)
		{
			foreach (FileNode e in node.Objects)
			{
				if (e.IsFileObject)
				{
					switch (a_taskType)
					{
						case ActionKind.Upload:
							{
								PathInfo parentPath = new PathInfo(node.Name);
								string destinationPath = parentPath.KeyWithoutBucket + e.RootName;
								if (e.IsDirectory)
								{
									destinationPath = Encoder.Concat(destinationPath, e.Delimiter);
								}
								a_result.Add(new DownloadCommand(parentPath.BucketName, new EntityBase(destinationPath)));
								break;
							}
						case ActionKind.Download:
							{
								a_result.Add(new NamedEntry(e.Name));
								if (e.IsDirectory)
								{
									// This continue applies to the foreach, not the switch, so a
									// directory's children are not visited in download mode.
									continue;
								}
								break;
							}
						default:
							break;
					}
				}

				if (e.HasObjects)
				{
					AddDirectoryEntries(e, a_taskType, ref a_result);
				}
			}
		}
	}
