/*
 * Acts as a factory for TecnoSpeed request objects scoped to one company and branch. The
 * constructor reads the NFS-e configuration for that pair once and maps it to the integrator's
 * environment. Each Criar method then builds a new request object from that stored state.
 * Certificado, Empresa and Nfse requests get the repository, codes, context and environment.
 * Tomador gets only the context and environment, and Servico gets the environment alone.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Negocios.Integracoes.TecnoSpeed.Certificado;
using Mivorio.Empresarial.Negocios.Integracoes.TecnoSpeed.Empresa;
using Mivorio.Empresarial.Negocios.Integracoes.TecnoSpeed.Interfaces;
using Mivorio.Empresarial.Negocios.Integracoes.TecnoSpeed.Nfse;
using Mivorio.Empresarial.Negocios.Integracoes.TecnoSpeed.Servico;
using Mivorio.Empresarial.Negocios.Integracoes.TecnoSpeed.Tomador;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using System;

namespace Mivorio.Empresarial.Negocios.Integracoes.TecnoSpeed
{
    public class TecnoSpeedServico : IMetodosTecnoSpeed
    {
        private readonly IRepositorioBase _repositorioBase;
        private readonly int _codigoEmpresa;
        private readonly int _codigoFilial;
        private readonly BancoContexto _contexto;
        private readonly IntegradorTerceiroDocFiscal.Enums.AmbienteEnum _ambiente;

        public TecnoSpeedServico(IRepositorioBase repositorioBase, int codigoEmpresa, int codigoFilial, BancoContexto contexto)
        {
            _repositorioBase = repositorioBase;
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
            _contexto = contexto;
            // Only AmbienteNfse.Producao maps to Producao, and any other configured value falls
            // back to Teste. The lookup runs only here, so a configuration change after
            // construction does not reach the request objects this instance creates.
            _ambiente = (new NfseRepositorio(repositorioBase).BuscarConfiguracao(_codigoEmpresa, _codigoFilial).Ambiente == Entities.Configuracoes.Enum.AmbienteNfse.Producao)
                        ? IntegradorTerceiroDocFiscal.Enums.AmbienteEnum.Producao
                        : IntegradorTerceiroDocFiscal.Enums.AmbienteEnum.Teste;
        }

        public CertificadoTecnoSpeedRequisicoes CriarTecnoSpeedCertificadoRequisicao() => new CertificadoTecnoSpeedRequisicoes(_repositorioBase, _codigoEmpresa, _codigoFilial, _contexto, _ambiente);
        public EmpresaTecnoSpeedRequisicoes CriarTecnoSpeedEmpresaRequisicao() => new EmpresaTecnoSpeedRequisicoes(_repositorioBase, _codigoEmpresa, _codigoFilial, _contexto, _ambiente);
        public NfseTecnoSpeedRequisicoes CriarTecnoSpeedNfseRequisicoes() => new NfseTecnoSpeedRequisicoes(_repositorioBase, _codigoEmpresa, _codigoFilial, _contexto, _ambiente);
        /// <summary>
        /// Unlike the other factories, this builds the integrator library's own Tomador request
        /// type rather than a class from this project's Tomador namespace.
        /// </summary>
        public IntegradorTerceiroDocFiscal.Requisicoes.Tomador.TomadorTecnoSpeedRequisicoes CriarTecnoSpeedTomadorRequisicoes() => new IntegradorTerceiroDocFiscal.Requisicoes.Tomador.TomadorTecnoSpeedRequisicoes(_contexto, _ambiente);
        /// <summary>
        /// This helper gets only the environment. It is not bound to a company or branch.
        /// </summary>
        public ServicoTecnoSpeedRequisicoes CriarTecnoSpeedServicoRequisicoes() => new ServicoTecnoSpeedRequisicoes(_ambiente);
    }
}
