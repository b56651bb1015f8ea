/*
 * Maps OrdemProducaoProdutoProduzido via EntidadeBaseMapper, with an empty constructor.
 */
namespace Mivorio.Empresarial.Dominio.Entidades.Mapper
{
    public sealed class OrdemProducaoProdutoProduzidoMapper : EntidadeBaseMapper<OrdemProducaoProdutoProduzido>
    {
        #region CONSTRUTOR
        public OrdemProducaoProdutoProduzidoMapper() { }
        #endregion
    }
}
