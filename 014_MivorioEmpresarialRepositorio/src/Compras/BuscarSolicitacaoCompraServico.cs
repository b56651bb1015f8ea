/*
 * Inserts SolicitacaoCompra headers and SolicitacaoCompraItens rows through the LinqToDB fluent
 * Value/Insert builder on the shared context, and derives the next CodigoItem for a request.
 * InserirSolicitacaoCompra hands back the new header's identity. Items are linked to their request
 * through CodigoSolicitacao, which is the same key UltimoItem filters on when it computes the next
 * item number.
 */
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using LinqToDB;

namespace Mivorio.Empresarial.Repositorio.Compras
{
    public class BuscarSolicitacaoCompraServico
    {
        /// <summary>
        /// Stored as BancoContextoBase even though the constructor takes a BancoContexto. Only the
        /// SolicitacaoCompras and SolicitacaoCompraItens tables are used from it.
        /// </summary>
        private readonly BancoContextoBase _contexto;

        public BuscarSolicitacaoCompraServico(BancoContexto bancoContexto)
        {
            _contexto = bancoContexto;
        }

        public int? InserirSolicitacaoCompra(SolicitacaoCompra solicitacaoCompra)
        {
            // Only the columns named below go into the INSERT; any column not listed here,
            // including the identity key, is left to the database. A new SolicitacaoCompra
            // property is not saved until a Value line is added for it. InsertWithInt32Identity
            // returns the generated identity as int?.
            return _contexto
                .SolicitacaoCompras
                .Value(s => s.CodigoDepartamento, solicitacaoCompra.CodigoDepartamento)
                .Value(s => s.CodigoEmpresa, solicitacaoCompra.CodigoEmpresa)
                .Value(s => s.CodigoFilial, solicitacaoCompra.CodigoFilial)
                .Value(s => s.CodigoFilialDestino, solicitacaoCompra.CodigoFilialDestino)
                .Value(s => s.CodigoFilialOrigem, solicitacaoCompra.CodigoFilialOrigem)
                .Value(s => s.CodigoLancamentoOrigem, solicitacaoCompra.CodigoLancamentoOrigem)
                .Value(s => s.CodigoObra, solicitacaoCompra.CodigoObra)
                .Value(s => s.CodigoOrcamento, solicitacaoCompra.CodigoOrcamento)
                .Value(s => s.CodigoOrigemDados, solicitacaoCompra.CodigoOrigemDados)
                .Value(s => s.CodigoStatus, solicitacaoCompra.CodigoStatus)
                .Value(s => s.CodigoUsuario, solicitacaoCompra.CodigoUsuario)
                .Value(s => s.CodigoUsuarioAtualizou, solicitacaoCompra.CodigoUsuarioAtualizou)
                .Value(s => s.CodigoUsuarioEditandoRegistro, solicitacaoCompra.CodigoUsuarioEditandoRegistro)
                .Value(s => s.Conferido, solicitacaoCompra.Conferido)
                .Value(s => s.DataAtualizacao, solicitacaoCompra.DataAtualizacao)
                .Value(s => s.DataCadastro, solicitacaoCompra.DataCadastro)
                .Value(s => s.DataFinalizacao, solicitacaoCompra.DataFinalizacao)
                .Value(s => s.DescricaoSolicitante, solicitacaoCompra.DescricaoSolicitante)
                .Value(s => s.NumeroRegistroBloqueioEdicao, solicitacaoCompra.NumeroRegistroBloqueioEdicao)
                .Value(s => s.Observacoes, solicitacaoCompra.Observacoes)
                .InsertWithInt32Identity();
        }

        public void InserirSolicitacaoCompraItem(SolicitacaoCompraItens solicitacaoCompraItens)
        {
            // The count of affected rows that Insert returns is discarded. CodigoItem is written
            // explicitly from the argument, so the caller must set it beforehand, for example from
            // UltimoItem. As in the header insert, unlisted columns are not written.
            _contexto
                .SolicitacaoCompraItens
                .Value(s => s.CodigoAlmoxarifado, solicitacaoCompraItens.CodigoAlmoxarifado)
                .Value(s => s.CodigoCentroCusto, solicitacaoCompraItens.CodigoCentroCusto)
                .Value(s => s.CodigoContaGerencial, solicitacaoCompraItens.CodigoContaGerencial)
                .Value(s => s.CodigoItem, solicitacaoCompraItens.CodigoItem)
                .Value(s => s.CodigoLote, solicitacaoCompraItens.CodigoLote)
                .Value(s => s.CodigoMaterial, solicitacaoCompraItens.CodigoMaterial)
                .Value(s => s.CodigoOrigemServico, solicitacaoCompraItens.CodigoOrigemServico)
                .Value(s => s.CodigoSolicitacao, solicitacaoCompraItens.CodigoSolicitacao)
                .Value(s => s.CodigoUsuario, solicitacaoCompraItens.CodigoUsuario)
                .Value(s => s.CodigoUsuarioAtualizou, solicitacaoCompraItens.CodigoUsuarioAtualizou)
                .Value(s => s.DataAtualizacao, solicitacaoCompraItens.DataAtualizacao)
                .Value(s => s.DataCadastro, solicitacaoCompraItens.DataCadastro)
                .Value(s => s.DataEnvio, solicitacaoCompraItens.DataEnvio)
                .Value(s => s.DescricaoMaterial, solicitacaoCompraItens.DescricaoMaterial)
                .Value(s => s.DescricaoUnidade, solicitacaoCompraItens.DescricaoUnidade)
                .Value(s => s.GerouCotacao, solicitacaoCompraItens.GerouCotacao)
                .Value(s => s.NumeroQuantidade, solicitacaoCompraItens.NumeroQuantidade)
                .Value(s => s.NumeroQuantidadeEnviada, solicitacaoCompraItens.NumeroQuantidadeEnviada)
                .Value(s => s.NumeroQuantidadeVendida, solicitacaoCompraItens.NumeroQuantidadeVendida)
                .Value(s => s.Observacoes, solicitacaoCompraItens.Observacoes)
                .Insert();
        }

        public int? UltimoItem(int codigoSolicitacao)
        {
            // Adds 1 to each CodigoItem of the request before taking the maximum, so items 1, 2
            // and 5 give 6. The cast to int? makes Max return null instead of failing when the
            // request has no items yet; the caller then has to choose the first number itself.
            return _contexto
                .SolicitacaoCompraItens
                .Where(solicitacaoItens => solicitacaoItens.CodigoSolicitacao == codigoSolicitacao)
                .Select(solicitacaoItens => solicitacaoItens.CodigoItem + 1)
                .Max(m => (int?)m);
        }
    }
}
