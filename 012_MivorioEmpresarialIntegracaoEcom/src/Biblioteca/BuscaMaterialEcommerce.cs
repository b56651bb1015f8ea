using System.Linq;
using Ninject;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Negocios;
using Mivorio.Empresarial.Repositorio.Estoque.Cadastros;

namespace Mivorio.Empresarial.IntegracaoEcommerce
{
    /// <summary>
    /// Busca do material pelo código do produto na plataforma e-commerce (TBL_MATERIAIS_ECOMMERCE,
    /// CD_MATERIAL_ECOMMERCE), para os itens dos pedidos importados.
    /// </summary>
    public static class BuscaMaterialEcommerce
    {
        public static Material BuscarMaterialVinculadoComEcommerce(this BuscaMaterialServico servico, long codigoMaterialEcommerce)
        {
            var vinculo = IoC.Kernel.Get<BancoContexto>().MateriaisEcommerce.FirstOrDefault(x => x.CodigoMaterialEcommerce == codigoMaterialEcommerce);
            return vinculo == null ? null : servico.BuscarMaterial(vinculo.CodigoMaterial);
        }
    }
}
