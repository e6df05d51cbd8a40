/*
 * Splits a byte total into indexed chunk metadata of a fixed size, where only the last chunk may
 * be shorter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObsaDex.CloudServices.Api.Models;

namespace ObsaDex.CloudServices.Api.Apis.Upload
{
	public class ExpectedChunkCalculator
	{
		private readonly int chunkSize;

		public ExpectedChunkCalculator(int chunkSize)
		{
			this.chunkSize = chunkSize;
		}

		public List<ChunkMetadata> Calculate(long totalBytes)
		{
			// For 10 bytes with chunk size 4 this gives 3 chunks sized 4, 4 and 2, and zero bytes
			// gives an empty list.
			int expectedChunkCount = (int)Math.Ceiling((double)totalBytes / chunkSize);
			long chunksLeftToCalculateTo = totalBytes;
			return Enumerable
				.Range(0, expectedChunkCount)
				.Select(chunkIndex =>
					{
						var chunk = new ChunkMetadata();
						chunk.Index = chunkIndex;
						chunk.SizeInBytes = (int)Math.Min(chunksLeftToCalculateTo, this.chunkSize);

						// The remaining count is shared across calls of the lambda, so chunk sizes
						// depend on ToList running the indexes in order.
						chunksLeftToCalculateTo -= this.chunkSize;
						return chunk;
					})
				.ToList();
		}
	}
}
