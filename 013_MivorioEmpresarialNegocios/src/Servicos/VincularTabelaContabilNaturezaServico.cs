/*
 * Supports linking nature records (Cme) to accounting tables for one branch.
 * ObterRegistrosNaturezas maps the filtered Cme list to DTOs and fills each one in memory from
 * three lists loaded once: the branch's CmeContabilizacao rows, all CFOPs and the Cme rows
 * themselves. The DTOs get CFOP descriptions, an operation label, an ICMS contributor label and
 * the table already linked. ObterRegistrosTabelasContabeis returns the filtered accounting tables
 * to choose from. GravarVinculos takes the edited nature DTOs back and either updates the branch's
 * existing link row or inserts a new one.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Mivorio.Empresarial.BD.Tabelas.Contabilidade;
using Mivorio.Empresarial.Negocios.Contabilidade.Dtos;
using Mivorio.Empresarial.Negocios.Contabilidade.Interfaces;
using Mivorio.Empresarial.Repositorio.Contabilidade.Interfaces;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Negocios.Servicos
{
    public class VincularTabelaContabilNaturezaServico : AbstractServico, IVincularTabelaContabilNaturezaServico, IAutoInjecao
    {
        private readonly ICmeContabilizacaoRepositorio _cmeContabilizacaoRepositorio;
        private readonly ICmeRepositorio _cmeRepositorio;
        private readonly ITabelaContabilRepositorio _tabelaContabilRepositorio;
        private readonly ICfopRepositorio _cfopRepositorio;

        public VincularTabelaContabilNaturezaServico(IMapper mapper,
            ICmeContabilizacaoRepositorio cmeContabilizacaoRepositorio,
            ICmeRepositorio cmeRepositorio,
            ITabelaContabilRepositorio tabelaContabilRepositorio,
            ICfopRepositorio cfopRepositorio)
            : base(mapper)
        {
            _cmeContabilizacaoRepositorio = cmeContabilizacaoRepositorio;
            _cmeRepositorio = cmeRepositorio;
            _tabelaContabilRepositorio = tabelaContabilRepositorio;
            _cfopRepositorio = cfopRepositorio;
        }

        public ServicoResposta<List<NaturezaVinculoDto>> ObterRegistrosNaturezas(string campo, string metodo, string texto, int codigoFilial)
        {
            // Every lookup in the loop below runs against these lists in memory, so the
            // repositories are queried only once per call.
            List<Cme> Cmes = _cmeRepositorio.ObterCmes(campo, metodo, texto);
            List<CmeContabilizacao> CmeContabilizacoes = _cmeContabilizacaoRepositorio.ObterTodosPorFilial(codigoFilial);
            List<Cfop> Cfops = _cfopRepositorio.ObterTodos();

            var NaturezaDtos = Mapper.Map<List<NaturezaVinculoDto>>(Cmes);

            foreach (var dto in NaturezaDtos)
            {
                // First expects every DTO to match a Cme whose CodigoCme equals CodigoNatureza; a
                // DTO with no matching Cme would make First throw InvalidOperationException.
                var cmeOrigem = Cmes.First(x => x.CodigoCme == dto.CodigoNatureza);
                // A null result means this nature has no link for the branch, so
                // CodigoTabelaVinculada keeps the value from the mapping.
                CmeContabilizacao contabilizacao = CmeContabilizacoes.FirstOrDefault(x => x.CodigoCme == dto.CodigoNatureza);
                Cfop cfopContrib = Cfops.FirstOrDefault(x => x.CodigoCfop == cmeOrigem.CodigoCfopContribuinte);
                Cfop cfopNaoContrib = Cfops.FirstOrDefault(x => x.CodigoCfop == cmeOrigem.CodigoCfopNaoContribuinte);

                // The Dentro description goes to the Duf field and the Fora description to the Fuf
                // field. When the CFOP code matches nothing, both fields keep their mapped values.
                if (cfopContrib != null)
                {
                    dto.CfopDufContrib = cfopContrib.DescricaoCfopDentro;
                    dto.CfopFufContrib = cfopContrib.DescricaoCfopFora;
                }
                if (cfopNaoContrib != null)
                {
                    dto.CfopDufNaoContrib = cfopNaoContrib.DescricaoCfopDentro;
                    dto.CfopFufNaoContrib = cfopNaoContrib.DescricaoCfopFora;
                }


                // Only the Saida value gives "Saida". Any other transaction code, including an
                // unexpected one, is shown as "Entrada".
                dto.Operacao = cmeOrigem.CodigoTransacao == (int)ETipoOperacaoDocumento.Saida ? ETipoOperacaoDocumento.Saida.ToString() : ETipoOperacaoDocumento.Entrada.ToString();
                dto.IcmsContribuinte = cmeOrigem.BoolIcmsContribuinte ? "SIM" : "NÃO";

                if (contabilizacao != null)
                {
                    dto.CodigoTabelaVinculada = contabilizacao.CodigoTabelaContabilMultipla;
                }
            }
                
            return Response(NaturezaDtos);
        }
        public ServicoResposta<List<TabelaContabilVinculoDto>> ObterRegistrosTabelasContabeis(string campo, string metodo, string texto)
        {
            var tabelasContabeis = _tabelaContabilRepositorio.ObterTabelasContabeisFiltradas(campo, metodo, texto);
            var dto = Mapper.Map<List<TabelaContabilVinculoDto>>(tabelasContabeis);

            return Response(dto);
        }

        public ServicoResposta GravarVinculos(List<NaturezaVinculoDto> naturezas, int codigoFilial)
        {
            // Only DTOs flagged IsAlterado are written. The ToList makes a fixed set before the
            // loop starts.
            foreach (var naturezaAlterada in naturezas.Where(x => x.IsAlterado).ToList())
            {
                // The branch's rows are reloaded for each changed nature, so the lookup runs
                // against the repository's current contents on every pass.
                CmeContabilizacao contabilizacao = _cmeContabilizacaoRepositorio.ObterTodosPorFilial(codigoFilial).FirstOrDefault(x => x.CodigoCme == naturezaAlterada.CodigoNatureza);

                if (contabilizacao != null)
                {
                    // The existing row takes the DTO's table code and is saved through
                    // InserirAtualizar.
                    contabilizacao.CodigoTabelaContabilMultipla = naturezaAlterada.CodigoTabelaVinculada;
                    _cmeContabilizacaoRepositorio.InserirAtualizar(contabilizacao);
                }
                else if (naturezaAlterada.CodigoTabelaVinculada != null)
                {
                    // A new row is created only when none exists and a table was chosen. A changed
                    // nature with no existing row and a null table code is skipped.
                    CmeContabilizacao novaContabilizacao = new CmeContabilizacao
                                                               {
                                                                   CodigoCme = naturezaAlterada.CodigoNatureza,
                                                                   CodigoTabelaContabilMultipla = naturezaAlterada.CodigoTabelaVinculada.Value,
                                                                   CodigoFilial = codigoFilial
                                                               };

                    _cmeContabilizacaoRepositorio.Inserir(novaContabilizacao);
                }               
            }
             // The response carries no payload and reports no error of its own after all the
             // changes are written.
             return Response();
        }
    }
}
