/*
 * Reads, writes and clears personal-data records for an entity. It tracks which third parties are
 * linked to an entity for each field, records history events, checks whether business documents
 * still reference the entity, and overwrites single columns with placeholders or NULL. Typed
 * queries go through the LinqToDB context. The erase and anonymize operations instead build raw
 * SQL strings and send them through the repository. Before writing, they read the column's size,
 * and for erase its nullability, from SQL Server metadata, and the calls share no state beyond the
 * two injected dependencies.
 */
using LinqToDB;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Finaceiro;
using Mivorio.Empresarial.BD.Tabelas.LGPD;
using Mivorio.Empresarial.BD.Tabelas.LGPD.Enum;
using Mivorio.Empresarial.DBO;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Mivorio.Empresarial.Repositorio.LGPD
{
    public class BuscaDadosLgpd
    {
        /// <summary>
        /// Source for the typed LINQ queries, inserts and deletes.
        /// </summary>
        private readonly BancoContextoBase _contexto;
        /// <summary>
        /// Runs the hand-built SQL strings: the metadata lookups, the column updates and the one
        /// raw select.
        /// </summary>
        private readonly IRepositorioBase _repositorio;

        public BuscaDadosLgpd(BancoContextoBase contexto, IRepositorioBase repositorioBase)
        {
            _contexto = contexto;
            _repositorio = repositorioBase;
        }
        
        /// <summary>
        /// Returns the Entidade rows of the third parties linked to codigoEntidade for this field,
        /// matched through CodigoTerceiro. The correlated from/Where acts as an inner join, so
        /// links whose third party has no Entidade row are dropped.
        /// </summary>
        public List<Entidade> BuscarEntidadeVinculadosTerceiro(int codigoEntidade, string campo)
        {
            return (from lgpdTerceiros in _contexto.LgpdTerceiros
                    from entidade in _contexto.Entidades.Where(x => x.Codigo == lgpdTerceiros.CodigoTerceiro)
                    where lgpdTerceiros.CodigoEntidade == codigoEntidade && lgpdTerceiros.Campo == campo
                    select entidade).ToList();
        }

        /// <summary>
        /// Returns the link rows for one exact entity, third party and field triple. The list is
        /// empty when no link exists and holds several rows if the triple was stored more than
        /// once.
        /// </summary>
        public List<LgpdTerceiros> BuscarTerceirosVinculadosEntidade(int codigoEntidade, int codigoTerceiro, string campo)
        {
            return _contexto.LgpdTerceiros.Where(lgpdTerceiros => lgpdTerceiros.CodigoEntidade == codigoEntidade
            && lgpdTerceiros.CodigoTerceiro == codigoTerceiro && lgpdTerceiros.Campo == campo).ToList();
        }

        /// <summary>
        /// Same as the overload above but without the third-party filter, so every link of the
        /// entity for this field is returned.
        /// </summary>
        public List<LgpdTerceiros> BuscarTerceirosVinculadosEntidade(int codigoEntidade, string campo)
        {
            return _contexto.LgpdTerceiros.Where(lgpdTerceiros => lgpdTerceiros.CodigoEntidade == codigoEntidade
            && lgpdTerceiros.Campo == campo).ToList();
        }
        
        /// <summary>
        /// The join is on CodigoEntidade, so each element is the Entidade row of codigoEntidade
        /// itself, repeated once per matching link. The list is empty when the triple has no link.
        /// </summary>
        public List<Entidade> BuscarTerceiroVinculado(int codigoEntidade, int codigoTerceiro, string campo)
        {
            return (from lgpdTerceiros in _contexto.LgpdTerceiros
                    join entidade in _contexto.Entidades
                    on lgpdTerceiros.CodigoEntidade equals entidade.Codigo
                    where lgpdTerceiros.CodigoEntidade == codigoEntidade && lgpdTerceiros.CodigoTerceiro == codigoTerceiro
                    && lgpdTerceiros.Campo == campo
                    select entidade).ToList();
        }
        
        /// <summary>
        /// Writes one link row from the given object and returns the affected-row count from
        /// LinqToDB, which is 1 on success. Only the listed columns are set.
        /// </summary>
        public int InserirLgpdTerceiros(LgpdTerceiros lgpdTerceiros)
        {
            return _contexto
               .LgpdTerceiros
               .Value(v => v.CodigoEntidade, lgpdTerceiros.CodigoEntidade)
               .Value(v => v.CodigoTerceiro, lgpdTerceiros.CodigoTerceiro)
               .Value(v => v.Campo, lgpdTerceiros.Campo)
               .Value(v => v.CodigoUsuario, lgpdTerceiros.CodigoUsuario)
               .Value(v => v.CodigoUsuarioAtualizou, lgpdTerceiros.CodigoUsuarioAtualizou)
               .Value(v => v.DataCadastro, lgpdTerceiros.DataCadastro)
               .Value(v => v.DataAtualizacao, lgpdTerceiros.DataAtualizacao)
               .Insert();
        }

        /// <summary>
        /// Appends one history event for an entity and returns the affected-row count.
        /// </summary>
        public int InserirHistorico(Historico historico)
        {
            return _contexto
               .Historico
               .Value(v => v.CodigoEntidade, historico.CodigoEntidade)
               .Value(v => v.Data, historico.Data)
               .Value(v => v.Evento, historico.Evento)
               .Value(v => v.Detalhes, historico.Detalhes)
               .Insert();
        }

        /// <summary>
        /// Deletes every link row matching the triple, duplicates included, and returns how many
        /// were removed. The result is 0 when nothing matched.
        /// </summary>
        public int RemoverLgpdTerceiros(int codigoEntidade, int codigoTerceiro, string campo)
        {
            return _contexto.LgpdTerceiros
                .Where(l => l.CodigoEntidade == codigoEntidade
                && l.CodigoTerceiro == codigoTerceiro
                && l.Campo == campo)
                .Delete();
        }

        /// <summary>
        /// This and the following lookups return the first row that references the entity, or null
        /// when none does. No ordering is applied, so which row comes back is not fixed. Only the
        /// null or non-null outcome is stable.
        /// </summary>
        public NotaFiscal BuscarNotaFiscalVinculadaEntidade(int codigoEntidade)
        {
            return _contexto.NotasSaida.Where(notaFiscal => notaFiscal.CodigoEntidade == codigoEntidade)
                .FirstOrDefault();
        }

        public NotaCompra BuscarNotaFiscalCompraVinculadaEntidade(int codigoEntidade)
        {
            return _contexto.NotasCompras.Where(notaCompra => notaCompra.CodigoEntidade == codigoEntidade)
                .FirstOrDefault();
        }

        public LancamentoPdv BuscarPdvVinculadoEntidade(int codigoEntidade)
        {
            return _contexto.LancamentoPdv.Where(lancamentoPdv => lancamentoPdv.CodigoCliente == codigoEntidade)
                .FirstOrDefault();
        }

        public OutrasNotasEmitidas BuscarOutrasNotasVinculadasEntidade(int codigoEntidade)
        {
            return _contexto.OutrasNotas.Where(outrasNotas => outrasNotas.CodigoEntidade == codigoEntidade)
                .FirstOrDefault();
        }

        /// <summary>
        /// A freight document counts as linked when the entity is either its sender or its
        /// recipient.
        /// </summary>
        public CTETransportesConhecimentoFrete BuscarTransporteConhecimentoFreteVinculadoEntidade(int codigoEntidade)
        {
            return _contexto.CTETransporteConhecimentoFrete.Where(transporteConhecimentoFrete =>
                transporteConhecimentoFrete.CodigoRemetente == codigoEntidade ||
                transporteConhecimentoFrete.CodigoDestinatario == codigoEntidade)
                .FirstOrDefault();
        }

        /// <summary>
        /// A manifest is matched by its driver column.
        /// </summary>
        public TransportesManifestoCarga BuscarManifestoVinculadoEntidade(int codigoEntidade)
        {
            return _contexto.TransporteManifestoCarga.Where(transporteManifestoCarga => transporteManifestoCarga.CodigoMotorista == codigoEntidade)
                .FirstOrDefault();
        }

        public OrdemProducao BuscarOrdemProducaoVinculadoEntidade(int codigoEntidade)
        {
            return _contexto.OrdemProducao.Where(ordemProducao => ordemProducao.CodigoCliente == codigoEntidade)
                .FirstOrDefault();
        }

        public TituloReceber BuscarTituloReceberVinculadoEntidade(int codigoEntidade)
        {
            return _contexto.DuplicatasParcelasAReceber.Where(tituloReceber => tituloReceber.CodigoEntidade == codigoEntidade)
                .FirstOrDefault();
        }

        public TituloPagar BuscarTituloPagarVinculadoEntidade(int codigoEntidade)
        {
            return _contexto.TituloPagar.Where(tituloPagar => tituloPagar.CodigoEntidade == codigoEntidade)
                .FirstOrDefault();
        }

        public Pedido BuscarPedidoVinculadoEntidade(int codigoEntidade)
        {
            return _contexto.Pedidos.Where(pedido => pedido.CodigoEntidade == codigoEntidade)
                .FirstOrDefault();
        }

        public Orcamento BuscarOrcamentoVinculadoEntidade(int codigoEntidade)
        {
            return _contexto.Orcamentos.Where(orcamento => orcamento.CodigoEntidade == codigoEntidade)
                .FirstOrDefault();
        }

        public OrdemServico BuscarOrdemServicoVinculadoEntidade(int codigoEntidade)
        {
            return _contexto.OrdemServico.Where(ordemServico => ordemServico.CodigoEntidade == codigoEntidade)
             .FirstOrDefault();
        }

        public ContaCorrenteLancamentoDiario BuscarcontaCorrenteLancamentoDiarioVinculadoEntidade(int codigoEntidade)
        {
            return _contexto.FinanceiroContaCorrenteLancamentosDiarios.Where(contaCorrenteLancamentoDiario => contaCorrenteLancamentoDiario.CodigoEntidade == codigoEntidade)
            .FirstOrDefault();
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a T-SQL string literal, e.g. a'b
        /// becomes a''b. A null input returns null, which interpolates as nothing.
        /// </summary>
        private static string EscaparTexto(string valor)
        {
            return valor?.Replace("'", "''");
        }

        /// <summary>
        /// Wraps a name in square brackets and doubles any closing bracket, e.g. a]b becomes
        /// [a]]b]. A null input gives [].
        /// </summary>
        private static string DelimitarIdentificador(string valor)
        {
            return "[" + valor?.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Reads sys.columns for the named table and column and maps is_nullable to 1 or 0. The
        /// repository turns that value into the bool.
        /// </summary>
        private bool PermiteNulos(string campoTabela, string tabela)
        {
            var query = new StringBuilder();
            query.AppendLine("SELECT CASE WHEN is_nullable = 1 then 1 ELSE 0 end as PermiteNulo FROM sys.columns");
            query.AppendLine($"WHERE object_id = OBJECT_ID('{EscaparTexto(tabela)}') ");
            query.AppendLine($"AND (name = '{EscaparTexto(campoTabela)}')");

            return _repositorio.BuscarPorQuery<bool>(query.ToString());
        }

        public bool ExcluirDadoLgpd(DadosGridEntidade dadosGridEntidade)
        {
            try
            {
                var permiteNulo = PermiteNulos(dadosGridEntidade.CampoTabela, dadosGridEntidade.Tabela);
                // COLUMNPROPERTY with CharMaxLength is NULL for non-character columns, so ISNULL
                // falls back to COL_LENGTH, the size in bytes. The value only matters for the
                // Varchar branch.
                var tamanhoColuna = _repositorio.Executar($"SELECT ISNULL(COLUMNPROPERTY(OBJECT_ID('{EscaparTexto(dadosGridEntidade.Tabela)}'), '{EscaparTexto(dadosGridEntidade.CampoTabela)}', 'CharMaxLength'), COL_LENGTH('{EscaparTexto(dadosGridEntidade.Tabela)}', '{EscaparTexto(dadosGridEntidade.CampoTabela)}'))");
                string ColocarAEsquerda = "*";
                var tabela = DelimitarIdentificador(dadosGridEntidade.Tabela);
                var campoTabela = DelimitarIdentificador(dadosGridEntidade.CampoTabela);

                // A column that is mandatory or does not allow NULL gets a placeholder for its
                // type; otherwise it is set to NULL. Every row of the table whose CD_ENTIDADE
                // equals the entity's code is updated, so the table must have that column.
                switch (dadosGridEntidade.TipoDado)
                {
                    case TipoDadoLgpd.Varchar:
                        // CharMaxLength gives the column size in characters, and PadLeft pads "*" to
                        // that total width, so 20 gives twenty asterisks. A max column reports -1
                        // and gets a single asterisk.
                        _repositorio.ExecutarComando($"UPDATE DBO.{tabela} SET {campoTabela} = {(dadosGridEntidade.Obrigatorio || !permiteNulo ? "'"+ColocarAEsquerda.PadLeft(System.Math.Max(tamanhoColuna, 1), '*')+"'" : "NULL")} WHERE CD_ENTIDADE = {dadosGridEntidade.CodigoEntidade}");
                        break;
                    // Bit and Int share the placeholder 0.
                    case TipoDadoLgpd.Bit:
                    case TipoDadoLgpd.Int:
                        _repositorio.ExecutarComando($"UPDATE DBO.{tabela} SET {campoTabela} = {(dadosGridEntidade.Obrigatorio || !permiteNulo ? "0" : "NULL")} WHERE CD_ENTIDADE = {dadosGridEntidade.CodigoEntidade}");
                        break;
                    // The date literal reads as the same day under either day-first or month-first
                    // server settings, because day and month are both 01.
                    case TipoDadoLgpd.DateTime:
                        _repositorio.ExecutarComando($"UPDATE DBO.{tabela} SET {campoTabela} = {(dadosGridEntidade.Obrigatorio || !permiteNulo ? "'01/01/1900'" : "NULL")} WHERE CD_ENTIDADE = {dadosGridEntidade.CodigoEntidade}");

                        break;
                    // Unlisted types run no update, yet the method still reports true.
                    default:
                        break;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Unlike ExcluirDadoLgpd, this method always writes a placeholder and never NULL. That is
        /// why it skips the nullability lookup.
        /// </summary>
        public bool AnonimizarDadoLgpd(DadosGridEntidade dadosGridEntidade)
        {

            try
            {
                var tamanhoColuna = _repositorio.Executar($"SELECT ISNULL(COLUMNPROPERTY(OBJECT_ID('{EscaparTexto(dadosGridEntidade.Tabela)}'), '{EscaparTexto(dadosGridEntidade.CampoTabela)}', 'CharMaxLength'), COL_LENGTH('{EscaparTexto(dadosGridEntidade.Tabela)}', '{EscaparTexto(dadosGridEntidade.CampoTabela)}'))");
                string ColocarAEsquerda = "*";
                var tabela = DelimitarIdentificador(dadosGridEntidade.Tabela);
                var campoTabela = DelimitarIdentificador(dadosGridEntidade.CampoTabela);
                switch (dadosGridEntidade.TipoDado)
                {
                    case TipoDadoLgpd.Varchar:
                        // The asterisk fill works as in the Varchar branch of ExcluirDadoLgpd,
                        // with the same single-asterisk floor.
                        _repositorio.ExecutarComando($"UPDATE DBO.{tabela} SET {campoTabela} = '{ColocarAEsquerda.PadLeft(System.Math.Max(tamanhoColuna, 1), '*')}' WHERE CD_ENTIDADE = {dadosGridEntidade.CodigoEntidade}");
                        break;
                    case TipoDadoLgpd.Bit:
                    case TipoDadoLgpd.Int:
                        _repositorio.ExecutarComando($"UPDATE DBO.{tabela} SET {campoTabela} = 0 WHERE CD_ENTIDADE = {dadosGridEntidade.CodigoEntidade}");
                        break;
                    case TipoDadoLgpd.DateTime:
                        _repositorio.ExecutarComando($"UPDATE DBO.{tabela} SET {campoTabela} = '01/01/1900' WHERE CD_ENTIDADE = {dadosGridEntidade.CodigoEntidade}");
                        break;
                    default:
                        break;
                }
                return true;
            }
            catch
            {
                return false;

            }
        }

        /// <summary>
        /// Returns every history event of the entity, unordered.
        /// </summary>
        public List<Historico> BuscarHistoricoLgpd(int codigoEntidade)
        {
            return _contexto.Historico.Where(historico => historico.CodigoEntidade == codigoEntidade)
                .ToList();
        }

        /// <summary>
        /// The column aliases map onto the Entidade properties Codigo, NumeroCPFCNPJ and
        /// NomeFantasia, so only those three are filled. The LEFT JOIN keeps links whose third
        /// party has no entity row, yielding a row with NULL columns. DISTINCT collapses a third
        /// party linked through several fields into one row.
        /// </summary>
        public List<Entidade> BuscarTerceiroVinculado(int codigoEntidade)
        {
            return _repositorio.BuscarTodosPorQuery<Entidade>(
                "SELECT DISTINCT  E.CD_ENTIDADE Codigo, E.NR_CPFCNPJ NumeroCPFCNPJ, E.DS_FANTASIA NomeFantasia FROM " +
                $"TBL_LGPD_TERCEIROS T Left JOIN TBL_ENTIDADES E ON T.CD_TERCEIRO = E.CD_ENTIDADE WHERE (T.CD_ENTIDADE = {codigoEntidade})").ToList();
        }
    }
}
