/*
 * Builds and lists repository file names inside a rooted application-data directory. Names follow
 * Repository{TypeName}-[name]extension, and the -[name] part is left out when the name is empty.
 * GetRepositoryTypeName supplies the type part, giving list types a readable label.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;

namespace Dalvevio.Core.Compatibility.FileSystem
{
	public sealed class FileSystemService : IFileSystemService
	{
		private readonly IFileSystem mFileSystem;

		public FileSystemService(IFileSystem fileSystem)
		{
			mFileSystem = fileSystem;
		}

		public IFile GetRepositoryPath<TRepository>(string appDataPath, string extension, string name = "")
		{
			var nameSuffix = string.IsNullOrEmpty(name) ? "" : string.Format(CultureInfo.InvariantCulture, "-[{0}]", name);

			if (!mFileSystem.IsPathRooted(appDataPath))
			{
				throw new ArgumentOutOfRangeException("appDataPath", string.Format(CultureInfo.InvariantCulture, "only support rooted paths: '{0}'", appDataPath));
			}

			// Doubled braces are literal braces. Type Foo, name x and extension .json-list give
			// Repository{Foo}-[x].json-list. The directory is created before the file is returned.
			var fileName = string.Format(CultureInfo.InvariantCulture, "Repository{{{0}}}{1}{2}", GetRepositoryTypeName<TRepository>(), nameSuffix, extension);
			var filePath = mFileSystem.PathCombine(appDataPath, fileName);
			mFileSystem.GetDirectory(appDataPath).Create();
			return mFileSystem.GetFile(filePath);
		}

		public IEnumerable<string> GetAllRepositoryNames<TRepository>(string appDataPath, string extension)
		{
			if (!mFileSystem.IsPathRooted(appDataPath))
			{
				throw new ArgumentOutOfRangeException("appDataPath", string.Format(CultureInfo.InvariantCulture, "only support rooted paths: '{0}'", appDataPath));
			}

			var repositoryName = string.Format(CultureInfo.InvariantCulture, "Repository{{{0}}}-[*]{1}", GetRepositoryTypeName<TRepository>(), extension);
			// For Foo the star is at index 17. extensionLength adds one for the closing bracket.
			// So Repository{Foo}-[x].json-list, 29 characters long, yields Substring(17, 1), which
			// is x.
			var nameIndex = repositoryName.IndexOf("*", System.StringComparison.InvariantCulture);
			var extensionLength = extension.Length + 1;

			return mFileSystem
				.GetDirectory(appDataPath)
				.GetFiles(repositoryName, false)
				.Select(file => file.Name.Substring(nameIndex, file.Name.Length - extensionLength - nameIndex))
				;
		}

		private static string GetRepositoryTypeName<TRepository>()
		{
			var type = typeof(TRepository);
			string typePart = type.Name;

			var interfaces = type.GetInterfaces();
			var implementsList = interfaces.Any(interfaceType => interfaceType.IsGenericType && interfaceType.GetGenericTypeDefinition() == typeof(IList<>));

			// A type implementing a generic IList<> is labelled by its first generic argument, so
			// List<Foo> gives IList{Foo} instead of List`1.
			if (implementsList)
			{
				var typeArgument = type.GetGenericArguments().FirstOrDefaultAotCompatible();
				if (typeArgument != null)
				{
					typePart = "IList{" + typeArgument.Name + "}";
				}
			}

			return typePart;
		}
	}
}
