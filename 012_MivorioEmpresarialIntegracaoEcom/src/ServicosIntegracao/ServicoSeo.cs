/*
 * Sends SEO descriptions to the e-commerce API and writes the results back to the local
 * description tables. ExecutarIntegracao picks the source: every description row, the rows linked
 * to unresolved error-log entries, or both together. IntegrarRegistros sends each record, turns
 * failures into entries in _logsErro, and only after the loop updates the local rows of the
 * records the API accepted. FinalizarOperacao then runs, and the call reports success only when no
 * error was logged.
 */
using Mivorio.Ecommerce.Entidades;
using Mivorio.Ecommerce.Excecoes;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Faturamento.Pedidos;
using Mivorio.Empresarial.IntegracaoEcommerce.Biblioteca;
using Mivorio.Empresarial.IntegracaoEcommerce.Enumeradores;
using Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao
{
    public class ServicoSeo : ServicoSeoBase
    {
        public ServicoSeo(IRepositorioBase repositorioBase, ConfiguracaoPedido configuracaoFilial, int codigoUsuario)
            : base(repositorioBase, configuracaoFilial, codigoUsuario) { }

        public ServicoSeo(IRepositorioBase repositorioBase, int codigoEmpresa, int codigoFilial, int codigoUsuario)
            : base(repositorioBase, codigoEmpresa, codigoFilial, codigoUsuario) { }

        private List<Seo> ConsultarSEOsLOG()
        {
            // The parameters fill @Servico, @Empresa and @Filial in
            // RetornarSqlPesquisaRegistrosLog, limiting the read to this service, company and
            // branch.
            List<Tuple<int, OrigemTabelaSeo, int>> registrosLOG = _repositorio.BuscarTodosPorQuery<Tuple<int, OrigemTabelaSeo, int>>(RetornarSqlPesquisaRegistrosLog(),
                new { Servico = _servicoAtual.GetHashCode(), Empresa = _configuracaoFilial.CodigoEmpresa, Filial = _configuracaoFilial.CodigoFilial }).ToList();

            // One query per origin, each limited to the record codes the log holds for that
            // origin; an origin with no entries yields an empty string, dropped before the UNION.
            List<String> listSqlConsultas = Enum.GetValues(typeof(OrigemTabelaSeo)).Cast<OrigemTabelaSeo>().Select(x => RetornarSqlPesquisaSEO(x, registrosLOG.FindAll(y => y.Item2 == x).Select(k => k.Item1).ToList())).ToList();
            // The read log entries are marked resolved here, before any record is sent again.
            _repositorio.Query(Biblioteca.Consultas.RetornarSqlAtualizarLogResolvidos(registrosLOG.Select(x => (long)x.Item3).ToList(), _codigoUsuario));
            return _repositorio.BuscarTodosPorQuery<Seo>(String.Join(" UNION ", listSqlConsultas.FindAll(x => x.Trim() != ""))).ToList();
        }

        private void AtualizaSEO(Seo registro)
        {
            // A category that has a parent code is written to the subgroup table, mirroring how
            // the read query marks subgroups.
            OrigemTabelaSeo origem = registro.Origem == Ecommerce.Enumeradores.OrigemSeo.Categoria && registro.CodigoExternoPai.HasValue ? OrigemTabelaSeo.SubGrupo : _origemSEOConvertido[registro.Origem];
            _repositorio.Query(RetornarSqlAtualizarSEO(registro, origem));
        }

        private LogErro GerarLog(Seo seo, ExcecaoEcommerce erro)
        {
            LogErro logErro = new LogErro();
            logErro.CodigoRegistro = seo.Codigo;
            // No parent is stored as 0, which the log query's CD_REGISTRO_PAI <> 0 test reads back
            // as a group rather than a subgroup.
            logErro.CodigoRegistroPai = (seo.CodigoExternoPai ?? 0);
            logErro.Erro = erro.Erro;
            logErro.Retorno = erro.Message;
            logErro.TipoServico = Entities.Ecommerce.TipoServicoEcommerce.SEO;
            logErro.Origem = seo.Origem.GetHashCode();
            return logErro;
        }

        private void IntegrarRegistros(List<Seo> seos)
        {
            List<Seo> atualizadosComSucesso = new List<Seo>();

            foreach (var seo in seos)
            {
                try
                {
                    // The object returned by the API is kept, so the local update writes the
                    // returned values, such as CodigoExterno.
                    atualizadosComSucesso.Add(ApiEcommerce.OperacoesSEO.Alterar(seo));
                }
                catch (ExcecaoEcommerce erro)
                {
                    _logsErro.Add(GerarLog(seo, erro));
                }
                catch (Exception erro)
                {
                    // Any other exception is wrapped as an unclassified e-commerce error so it is
                    // logged the same way.
                    _logsErro.Add(GerarLog(seo, new ExcecaoEcommerce(Ecommerce.Erro.ErroNaoClassificado, erro.Message)));
                }
            }

            // Local rows are written only after every record has been sent, and only for those the
            // API accepted.
            atualizadosComSucesso.ForEach(x => AtualizaSEO(x));
            _quantidadeRegistrosIntegrados = atualizadosComSucesso.Count;
        }

        private List<Seo> PesquisarSEOs()
        {
            // No code filter is passed, so each origin is limited only by the default start date,
            // if any.
            List<String> listSqlConsultas = Enum.GetValues(typeof(OrigemTabelaSeo)).Cast<OrigemTabelaSeo>().Select(x => RetornarSqlPesquisaSEO(x)).ToList();
            return _repositorio.BuscarTodosPorQuery<Seo>(String.Join(" UNION ", listSqlConsultas)).ToList();
        }

        public override Boolean ExecutarIntegracao(OpcaoIntegracao tipo)
        {
            switch (tipo)
            {
                case OpcaoIntegracao.SemRegistrosLog:
                    IntegrarRegistros(PesquisarSEOs());
                    break;

                case OpcaoIntegracao.ApenasRegistrosLog:
                    IntegrarRegistros(ConsultarSEOsLOG());
                    break;

                case OpcaoIntegracao.Completa:
                    // A record found by both queries is sent twice.
                    IntegrarRegistros(PesquisarSEOs().Concat(ConsultarSEOsLOG()).ToList());
                    break;
            }

            FinalizarOperacao();
            // Returns true only when no record produced an error.
            return !_logsErro.Any();
        }
    }
}
