/*
 * Base for the SEO services that builds SQL to read and update the e-commerce description rows of
 * groups, subgroups, brands and products, and to read this branch's open SEO error-log entries.
 * Three maps drive the table names and origin codes: an OrigemTabelaSeo gives a table-name suffix
 * and the Origem number placed in results, and an e-commerce OrigemSeo is mapped back to an
 * OrigemTabelaSeo. Both constructors forward to ServicoBase with the service type fixed to SEO,
 * and the built SQL also reads _codigoUsuario and _dataInicialPadrao from that base.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Faturamento.Pedidos;
using Mivorio.Empresarial.IntegracaoEcommerce.Enumeradores;
using Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao.Base;
using System;
using System.Collections.Generic;
using System.Text;

namespace Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao.Base
{
    public abstract class ServicoSeoBase : ServicoBase
    {
        /// <summary>
        /// The suffix goes right after TBL_MATERIAIS, so Grupo reads
        /// TBL_MATERIAIS_GRUPO_ECOMMERCE_DESCRICAO while Produto, with an empty suffix, reads
        /// TBL_MATERIAIS_ECOMMERCE_DESCRICAO; an origin missing here throws KeyNotFoundException on
        /// lookup.
        /// </summary>
        protected Dictionary<OrigemTabelaSeo, String> _tabelas = new Dictionary<OrigemTabelaSeo, String>()
        {
            { OrigemTabelaSeo.Grupo, "_GRUPO" },
            { OrigemTabelaSeo.Produto, String.Empty },
            { OrigemTabelaSeo.SubGrupo, "_SUBGRUPO" },
            { OrigemTabelaSeo.Marca, "_MARCA" }
        };

        /// <summary>
        /// Grupo and SubGrupo share the value 1, so in query results a subgroup is told apart from
        /// a group only by its non-null CodigoExternoPai.
        /// </summary>
        protected Dictionary<OrigemTabelaSeo, int> _origemSEO = new Dictionary<OrigemTabelaSeo, int>()
        {
            { OrigemTabelaSeo.Grupo, 1 },
            { OrigemTabelaSeo.Produto, 2 },
            { OrigemTabelaSeo.SubGrupo, 1 },
            { OrigemTabelaSeo.Marca, 3 }
        };

        /// <summary>
        /// SubGrupo has no entry; a category is turned into SubGrupo only by the parent checks in
        /// the log query and in the update path.
        /// </summary>
        protected Dictionary<Ecommerce.Enumeradores.OrigemSeo, OrigemTabelaSeo> _origemSEOConvertido = new Dictionary<Ecommerce.Enumeradores.OrigemSeo, OrigemTabelaSeo>()
        {
            { Ecommerce.Enumeradores.OrigemSeo.Categoria, OrigemTabelaSeo.Grupo },
            { Ecommerce.Enumeradores.OrigemSeo.Marca, OrigemTabelaSeo.Marca },
            { Ecommerce.Enumeradores.OrigemSeo.Produto, OrigemTabelaSeo.Produto }
        };

        protected ServicoSeoBase(IRepositorioBase repositorioBase, ConfiguracaoPedido configuracaoFilial, int codigoUsuario)
            : base(repositorioBase, configuracaoFilial, codigoUsuario, Entities.Ecommerce.TipoServicoEcommerce.SEO) { }

        protected ServicoSeoBase(IRepositorioBase repositorioBase, int codigoEmpresa, int codigoFilial, int codigoUsuario)
            : base(repositorioBase, codigoEmpresa, codigoFilial, codigoUsuario, Entities.Ecommerce.TipoServicoEcommerce.SEO) { }

        /// <summary>
        /// Doubles every single quote so the text can sit inside a quoted SQL literal, for example
        /// it's becomes it''s.
        /// </summary>
        private static String EscaparTexto(Object valor)
        {
            return Convert.ToString(valor).Replace("'", "''");
        }

        /// <summary>
        /// Updates one description row, found by seo.Codigo, in the table chosen by origem, and
        /// stamps it with the current local time in sortable "s" format and the current user code.
        /// </summary>
        protected String RetornarSqlAtualizarSEO(Ecommerce.Entidades.Seo seo, OrigemTabelaSeo origem)
        {
            StringBuilder retorno = new StringBuilder(186);
            retorno.AppendLine("UPDATE TBL_MATERIAIS" + _tabelas[origem] + "_ECOMMERCE_DESCRICAO");
            retorno.AppendLine("   SET DS_ECOMMERCE_DESCRICAO = '" + EscaparTexto(seo.Descricao) + "',");
            retorno.AppendLine("       DS_TITULO = '" + EscaparTexto(seo.Titulo) + "',");
            retorno.AppendLine("       DS_URL = '" + EscaparTexto(seo.Caminho) + "',");
            retorno.AppendLine($"       CD_EXTERNO = '{EscaparTexto(seo.CodigoExterno)}',");
            retorno.AppendLine("       DT_ATUALIZACAO = '" + DateTime.Now.ToString("s") + "',");
            retorno.AppendLine($"       CD_USUARIO = {_codigoUsuario}");
            retorno.AppendLine($" WHERE CD_ECOMMERCE_DESCRICAO = {seo.Codigo}");
            return retorno.ToString();
        }

        /// <summary>
        /// Falhas abertas do SEO desta filial: registro, tabela de origem e código do log.
        /// </summary>
        protected String RetornarSqlPesquisaRegistrosLog()
        {
            // The subgroup WHEN comes first, so a Categoria entry with a non-zero parent becomes
            // SubGrupo before the general Categoria to Grupo branch is reached; an NR_ORIGEM
            // absent from the map yields NULL.
            StringBuilder origem = new StringBuilder("CASE WHEN NR_ORIGEM = " + (int)Ecommerce.Enumeradores.OrigemSeo.Categoria + " AND CD_REGISTRO_PAI <> 0 THEN " + (int)OrigemTabelaSeo.SubGrupo);
            foreach (var item in _origemSEOConvertido)
                origem.Append(" WHEN NR_ORIGEM = " + (int)item.Key + " THEN " + (int)item.Value);
            origem.Append(" END");

            StringBuilder retorno = new StringBuilder();
            // The columns are aliased Item1 to Item3 so each row maps onto a Tuple of record,
            // origin and log code; the caller must supply @Servico, @Empresa and @Filial, and only
            // unresolved entries are returned.
            retorno.AppendLine("SELECT CAST(CD_REGISTRO AS INT) AS Item1,");
            retorno.AppendLine("       " + origem + " AS Item2,");
            retorno.AppendLine("       CAST(CD_CODIGO AS INT) AS Item3");
            retorno.AppendLine("FROM TBL_EMPRESAS_ECOMMERCE_LOG_ERROS");
            retorno.AppendLine("WHERE NR_SERVICO = @Servico AND CD_EMPRESA = @Empresa AND CD_FILIAL = @Filial AND X_RESOLVIDA = 0");
            return retorno.ToString();
        }

        /// <summary>
        /// Returns a SELECT for one origin whose aliases match Seo properties. A null filter means
        /// no code filter, while an empty list returns String.Empty, so an origin with no log
        /// entries adds no query.
        /// </summary>
        protected String RetornarSqlPesquisaSEO(OrigemTabelaSeo origem, List<Int32> registrosFiltrar = null)
        {
            if (registrosFiltrar == null || registrosFiltrar.Count > 0)
            {
                StringBuilder retorno = new StringBuilder();
                // For Produto the linked table is TBL_MATERIAIS_ECOMMERCE keyed by CD_MATERIAL;
                // for Marca it is TBL_MATERIAIS_MARCA keyed by CD_MARCA, with the external code
                // read from CD_MARCA_ECOMMERCE.
                String nomeTabelaBase = (origem == OrigemTabelaSeo.Produto ? "_MATERIAL" : _tabelas[origem]);
                String nomeTabelaECommerce = (origem == OrigemTabelaSeo.Produto ? "_ECOMMERCE" : String.Empty);

                retorno.AppendLine("SELECT DS_URL as Caminho,");
                retorno.AppendLine("       TBL_MATERIAIS" + _tabelas[origem] + "_ECOMMERCE_DESCRICAO.CD_ECOMMERCE_DESCRICAO as Codigo,");
                retorno.AppendLine("       TBL_MATERIAIS" + _tabelas[origem] + "_ECOMMERCE_DESCRICAO.CD_EXTERNO as CodigoExterno,");
                retorno.AppendLine("       TBL_MATERIAIS" + _tabelas[origem] + nomeTabelaECommerce + ".CD" + nomeTabelaBase + "_ECOMMERCE as CodigoExternoEntidade,");
                retorno.AppendLine("       DS_ECOMMERCE_DESCRICAO as Descricao,");
                retorno.AppendLine("       DS_TITULO as Titulo,");
                retorno.AppendLine($"       {_origemSEO[origem]} as Origem,");
                // Only subgroups carry their parent group's external code; the other origins emit
                // null so every part has the same columns and can be joined by UNION.
                retorno.AppendLine("       " + (origem == OrigemTabelaSeo.SubGrupo ? "TBL_MATERIAIS_GRUPO.CD_GRUPO_ECOMMERCE" : "null") + " as CodigoExternoPai");
                retorno.AppendLine("FROM TBL_MATERIAIS" + _tabelas[origem] + "_ECOMMERCE_DESCRICAO");
                retorno.AppendLine("INNER JOIN TBL_MATERIAIS" + _tabelas[origem] + nomeTabelaECommerce + " on TBL_MATERIAIS" + _tabelas[origem] + nomeTabelaECommerce + ".CD" + nomeTabelaBase + " = TBL_MATERIAIS" + _tabelas[origem] + "_ECOMMERCE_DESCRICAO.CD" + nomeTabelaBase);
                retorno.AppendLine((origem == OrigemTabelaSeo.SubGrupo ? "INNER JOIN TBL_MATERIAIS_GRUPO ON TBL_MATERIAIS_GRUPO.CD_GRUPO = TBL_MATERIAIS_SUBGRUPO.CD_GRUPO" : String.Empty));
                // With a default start date only rows updated after it are read; otherwise this
                // line adds just a space.
                retorno.AppendLine(" " + (!_dataInicialPadrao.HasValue ? "" : "WHERE TBL_MATERIAIS" + _tabelas[origem] + "_ECOMMERCE_DESCRICAO.DT_ATUALIZACAO > '" + _dataInicialPadrao.Value.ToString("s") + "'"));
                // The code filter opens with AND when the date WHERE is already present, else with
                // WHERE; with no date and codes 5 and 9 it becomes WHERE ... IN (5,9).
                retorno.AppendLine("      " + (registrosFiltrar == null ? "" : (_dataInicialPadrao.HasValue ? "AND " : "WHERE ") + "TBL_MATERIAIS" + _tabelas[origem] + "_ECOMMERCE_DESCRICAO.CD_ECOMMERCE_DESCRICAO in (" + String.Join(",", registrosFiltrar) + ")"));

                return retorno.ToString();
            }
            else
            {
                return String.Empty;
            }
        }
    }
}
