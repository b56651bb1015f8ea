/*
 * Specializes EntidadeBaseMapper for TmpFinanceiroDdaRemessa, and its empty constructor adds
 * nothing beyond the base class.
 */
using Mivorio.Empresarial.Dominio.Entidades;

namespace Mapper
{
	public sealed class TmpFinanceiroDdaRemessaMapper : EntidadeBaseMapper<TmpFinanceiroDdaRemessa>
	{
		public TmpFinanceiroDdaRemessaMapper()
		{
		}
	}
}
