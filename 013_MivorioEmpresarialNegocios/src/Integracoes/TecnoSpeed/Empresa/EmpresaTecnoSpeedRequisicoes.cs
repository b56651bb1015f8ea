/*
 * Exposes the company-level TecnoSpeed operations for one branch: querying, registering and
 * updating the company, plus logo and webhook calls. Registration, update and RetornarDadosEmpresa
 * follow the same steps. Each reads the billing settings, fetches the default NFS series and the
 * company record, then lets the base class assemble the company DTO from the branch entity loaded
 * at construction. The logo and webhook methods forward their arguments unchanged to the
 * requester.
 */
using IntegradorTerceiroDocFiscal;
using IntegradorTerceiroDocFiscal.DTos;
using IntegradorTerceiroDocFiscal.DTos.Nfse;
using IntegradorTerceiroDocFiscal.Entidades.DTos.Empresa;
using IntegradorTerceiroDocFiscal.Enums;
using Newtonsoft.Json;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Enumeradores;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.Configuracoes;
using Mivorio.Empresarial.Bibliotecas.Criptografias;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Configuracoes;
using Mivorio.Empresarial.Negocios.Cadastros;
using Mivorio.Empresarial.Repositorio.Faturamentos;

namespace Mivorio.Empresarial.Negocios.Integracoes.TecnoSpeed.Empresa
{
    public class EmpresaTecnoSpeedRequisicoes : EmpresaTecnoSpeedRequisicoesBase
    {
        public EmpresaTecnoSpeedRequisicoes(IRepositorioBase repositorioBase, int codigoEmpresa, int codigoFilial, BancoContexto contexto, AmbienteEnum ambiente)
            : base(repositorioBase, codigoEmpresa, codigoFilial, contexto, ambiente)
        {
        }

        /// <summary>
        /// Looks up the company by the branch entity's unformatted CPF/CNPJ. On success the
        /// response payload is turned back into JSON text with ToString and deserialized; otherwise
        /// null is returned and the error details are dropped.
        /// </summary>
        public EmpresaDTo ConsultarEmpresa()
        {
            var response = _requisicoesEmpresa.ConsultarEmpresa(_entidade.NumeroCPFCNPJSemFormatacao);
            return response.Sucesso ? JsonConvert.DeserializeObject<EmpresaDTo>(response.Dados.ToString()) : null;
        }

        public RetornoDTo CadastrarEmpresa()
        {
            // GetValueOrDefault turns a missing default NFS series code into 0, which is then
            // passed to BuscarSerieNota as is.
            ConfiguracaoFaturamento configuracoesFaturamento = _buscaFaturamentoServico.ObterConfiguracoes(_codigoEmpresa, _codigoFilial);
            SerieNota serieNotaPadrao = _buscaFilialServico.BuscarSerieNota(configuracoesFaturamento.CodigoSeriePadraoNfs.GetValueOrDefault());

            Mivorio.Empresarial.BD.Tabelas.Empresa configuracoesEmpresa = _buscaFilialServico.BuscarEmpresa(_codigoEmpresa);

            var entidade = this.PopularEmpresaDTo(_entidade, configuracoesEmpresa, serieNotaPadrao);

            // The DTO is rebuilt on every call, so current billing, series and company records are
            // used. Only the branch entity and NFS-e configuration come from the construction-time
            // snapshot.
            return _requisicoesEmpresa.CadastrarEmpresa(entidade);
        }

        public RetornoDTo AlterarEmpresa()
        {
            ConfiguracaoFaturamento configuracoesFaturamento = _buscaFaturamentoServico.ObterConfiguracoes(_codigoEmpresa, _codigoFilial);
            SerieNota serieNotaPadrao = _buscaFilialServico.BuscarSerieNota(configuracoesFaturamento.CodigoSeriePadraoNfs.GetValueOrDefault());

            Mivorio.Empresarial.BD.Tabelas.Empresa configuracoesEmpresa = _buscaFilialServico.BuscarEmpresa(_codigoEmpresa);

            var entidade = PopularEmpresaDTo(_entidade, configuracoesEmpresa, serieNotaPadrao);

            // Sends the same payload that CadastrarEmpresa builds; only the requester method
            // differs.
            return _requisicoesEmpresa.AlterarEmpresa(entidade);
        }

        /// <summary>
        /// Returns exactly the DTO that CadastrarEmpresa and AlterarEmpresa would send, without
        /// calling the API.
        /// </summary>
        public EmpresaDTo RetornarDadosEmpresa()
        {
            ConfiguracaoFaturamento configuracoesFaturamento = _buscaFaturamentoServico.ObterConfiguracoes(_codigoEmpresa, _codigoFilial);
            SerieNota serieNotaPadrao = _buscaFilialServico.BuscarSerieNota(configuracoesFaturamento.CodigoSeriePadraoNfs.GetValueOrDefault());

            Mivorio.Empresarial.BD.Tabelas.Empresa configuracoesEmpresa = _buscaFilialServico.BuscarEmpresa(_codigoEmpresa);

            return this.PopularEmpresaDTo(_entidade, configuracoesEmpresa, serieNotaPadrao);
        }

        /// <summary>
        /// These pass-throughs take the CNPJ or logo data from the caller rather than from the
        /// branch entity, so the caller decides which company they target.
        /// </summary>
        public RetornoDTo CadastrarLogotipo(LogotipoDadosDTo logotipo) => _requisicoesEmpresa.CadastrarLogotipo(logotipo);

        public RetornoDTo DeletarLogotipo(string cnpj) => _requisicoesEmpresa.DeletarLogotipo(cnpj);

        public RetornoDTo CadastrarWebHook(WebhookEmpresa webhook, string cnpj) => _requisicoesEmpresa.CadastrarWebHook(webhook, cnpj);

        public RetornoDTo ConsultarWebHook(string cnpj) => _requisicoesEmpresa.ConsultarWebHook(cnpj);

        public RetornoDTo AlterarWebHook(WebhookEmpresa webhook, string cnpj) => _requisicoesEmpresa.AlterarWebHook(webhook, cnpj);

        public RetornoDTo RemoverWebHook(string cnpj) => _requisicoesEmpresa.RemoverWebHook(cnpj);

        public RetornoDTo TestarWebHook(string cnpj) => _requisicoesEmpresa.TestarWebHook(cnpj);
    }
}
