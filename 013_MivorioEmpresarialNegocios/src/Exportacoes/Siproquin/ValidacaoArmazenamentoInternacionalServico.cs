/*
 * Works out, for one entry (codigoLancamento) of a company and branch, who is responsible for
 * transport and storage, and writes that code back through SiproquinRepositorio. The constructor
 * reads three CNPJs up front: the branch's, the note entity's and the transporter's. The
 * AlterarTransportador methods compare the transporter's CNPJ with the other two, and some also
 * query for an import declaration or a foreign entity, to pick a ResponsavelTransporte value.
 * ValidarTransportadorNacional and AlterarTransportadorInternacional route by TipoNota to the
 * purchase or sale rule, and Notafiscal notes are routed by the stored operation type.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.Movimentacoes;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Enum;
using Mivorio.Empresarial.Repositorio.Exportacoes.Siproquin;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Siproquin
{
    /// <summary>
    /// Every query and update uses the entry, company, branch and note type given to the
    /// constructor; use a new instance for another entry.
    /// </summary>
    public class ValidacaoArmazenamentoInternacionalServico
    {
        private readonly SiproquinRepositorio _siproquin;
        private readonly int _codigoLancamento;
        private readonly int _codigoEmpresa;
        private readonly int _codigoFilial;
        /// <summary>
        /// The three CNPJ fields are a snapshot taken in the constructor, and later changes in the
        /// database are not seen by the comparisons.
        /// </summary>
        private readonly string _cnpjEntidadeFilial;
        private readonly string _cnpjTransportador;
        private readonly string _cnpjEntidadeNota;
        private readonly TipoNota _tipoNota;

        public readonly TipoArmazenamento tipoArmazenamento;


        /// <summary>
        /// Assignment order matters: the repository and the codes must be set before the three
        /// Buscar calls, which read them. Calling those earlier would query with zero codes or use
        /// a null repository.
        /// </summary>
        public ValidacaoArmazenamentoInternacionalServico(IRepositorioBase repositorioBase, int codigoLancamento, int codigoEmpresa, int codigoFilial, TipoNota tipo)
        {
            _siproquin = new SiproquinRepositorio(repositorioBase);
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
            _codigoLancamento = codigoLancamento;
            _tipoNota = tipo;
            _cnpjEntidadeFilial = BuscarEntidadeFilial();
            _cnpjEntidadeNota = BuscarEntidadeNota();
            _cnpjTransportador = BuscarTransportador();
        }

        /// <summary>
        /// True when the repository counts at least one national movement of this entry for the
        /// given operation and note type.
        /// </summary>
        private bool VerificarExiteTipoMovimentacaoNacional(string operacao)
        {
            return _siproquin.BuscarMovimentacaoNaturezaNascional(_codigoLancamento, _codigoFilial, _codigoEmpresa, operacao, _tipoNota) > 0;
        }

        private bool VerificarEntidadeEstrangeira(int codigoEntidade)
        {
            return _siproquin.BuscarEntidadeEstrangeira(codigoEntidade) > 0;

        }

        private int BuscarTipoOperacao()
        {
            return _siproquin.BuscarTipoOperacao(_codigoLancamento, _codigoFilial, _codigoEmpresa);
        }

        private string BuscarEntidadeFilial()
        {
            return _siproquin.BuscarCNPJEntidadeFilial(_codigoFilial, _codigoEmpresa);
        }

        private string BuscarEntidadeNota()
        {
            return _siproquin.BuscarCNPJEntidadeNota(_codigoLancamento, _codigoFilial, _codigoEmpresa, _tipoNota);
        }

        private string BuscarTransportador()
        {
            return _siproquin.BuscarCNPJTransportador(_codigoLancamento, _codigoFilial, _codigoEmpresa, _tipoNota);
        }

        public bool VerificarExisteEnderecosEntregaVinculadosEntidade(int codigoEntidade)
        {
            return _siproquin.BuscarQuantidadeEnderecosEntrega(codigoEntidade) > 0;

        }

        private bool VerificarExisteDeclaracaoImportacao()
        {
            return _siproquin.BuscarQuantidadeDeclaracaoImportacao(_codigoLancamento, _codigoFilial, _codigoEmpresa) > 0;
        }

        /// <summary>
        /// Returns the repository's integer result unchanged; AlterarArmazenamentoInternacional
        /// branches on its values 1 and 7.
        /// </summary>
        public int CompararCNPJArmazenamento()
        {
            return _siproquin.BuscarCNPJArmazenamento(_codigoLancamento, _codigoEmpresa, _codigoFilial);
        }

        public bool VerificarExisteItensNota()
        {
            return _siproquin.BuscarQuantidadeItensNota(_codigoLancamento, _tipoNota) > 0;
        }

        /// <summary>
        /// Purchase rule: a transporter with the note entity's CNPJ gives Outros, one with the
        /// branch's CNPJ gives License, and any other gives Destinario. The note entity is checked
        /// first, so Outros wins when all three CNPJs match. String == is ordinal and treats two
        /// nulls as equal, so a missing transporter CNPJ matches a missing note CNPJ.
        /// </summary>
        public void AlterarTransportadorNacionalCompra()
        {
            if (_cnpjTransportador == _cnpjEntidadeNota)
            {
                _siproquin.AlterarDadosTransportadorInternacional((int)ResponsavelTransporte.Outros, _codigoLancamento, _codigoEmpresa, _codigoFilial, _tipoNota);
            }
            else if (_cnpjTransportador == _cnpjEntidadeFilial)
            {
                _siproquin.AlterarDadosTransportadorInternacional((int)ResponsavelTransporte.License, _codigoLancamento, _codigoEmpresa, _codigoFilial, _tipoNota);
            }
            else
            {
                _siproquin.AlterarDadosTransportadorInternacional((int)ResponsavelTransporte.Destinario, _codigoLancamento, _codigoEmpresa, _codigoFilial, _tipoNota);
            }
        }

        /// <summary>
        /// The sale rule swaps the first two results of the purchase rule: note entity gives
        /// License, branch gives Outros, and anything else gives Destinario.
        /// </summary>
        public void AlterarTransportadorNacionalVenda()
        {
            if (_cnpjTransportador == _cnpjEntidadeNota)
            {
                _siproquin.AlterarDadosTransportadorInternacional((int)ResponsavelTransporte.License, _codigoLancamento, _codigoEmpresa, _codigoFilial, _tipoNota);
            }
            else if (_cnpjTransportador == _cnpjEntidadeFilial)
            {
                _siproquin.AlterarDadosTransportadorInternacional((int)ResponsavelTransporte.Outros, _codigoLancamento, _codigoEmpresa, _codigoFilial, _tipoNota);
            }
            else
            {
                _siproquin.AlterarDadosTransportadorInternacional((int)ResponsavelTransporte.Destinario, _codigoLancamento, _codigoEmpresa, _codigoFilial, _tipoNota);
            }
        }

        /// <summary>
        /// International sale: a transporter with the branch's CNPJ gives Clientep. Otherwise the
        /// result depends only on whether the repository counts codigoEntidade as foreign, giving
        /// OutrosExterior, or else OutrosBrasileiro.
        /// </summary>
        public void AlterarTransportadorInternacionalVenda(int codigoEntidade)
        {
            if (_cnpjTransportador == _cnpjEntidadeFilial)
            {
                _siproquin.AlterarDadosTransportadorInternacional((int)ResponsavelTransporte.Clientep, _codigoLancamento, _codigoEmpresa, _codigoFilial, _tipoNota);
            }
            else if (VerificarEntidadeEstrangeira(codigoEntidade))
            {
                _siproquin.AlterarDadosTransportadorInternacional((int)ResponsavelTransporte.OutrosExterior, _codigoLancamento, _codigoEmpresa, _codigoFilial, _tipoNota);
            }
            else
            {
                _siproquin.AlterarDadosTransportadorInternacional((int)ResponsavelTransporte.OutrosBrasileiro, _codigoLancamento, _codigoEmpresa, _codigoFilial, _tipoNota);
            }
        }

        /// <summary>
        /// International purchase checks run in this order: branch transporting gives Licensep; an
        /// import declaration on the entry gives OutrosBrasileiro even for a foreign entity; then a
        /// foreign entity gives Outros; otherwise Destinario. Example: the transporter differs from
        /// the branch, there is no declaration and the entity is foreign, so Outros is written.
        /// </summary>
        public void AlterarTransportadorInternacionalCompra(int codigoEntidade)
        {
            if (_cnpjTransportador == _cnpjEntidadeFilial)
            {
                _siproquin.AlterarDadosTransportadorInternacional((int)ResponsavelTransporte.Licensep, _codigoLancamento, _codigoEmpresa, _codigoFilial, _tipoNota);
            }
            else if (VerificarExisteDeclaracaoImportacao())
            {
                _siproquin.AlterarDadosTransportadorInternacional((int)ResponsavelTransporte.OutrosBrasileiro, _codigoLancamento, _codigoEmpresa, _codigoFilial, _tipoNota);
            }
            else if (VerificarEntidadeEstrangeira(codigoEntidade))
            {
                _siproquin.AlterarDadosTransportadorInternacional((int)ResponsavelTransporte.Outros, _codigoLancamento, _codigoEmpresa, _codigoFilial, _tipoNota);
            }
            else
            {
                _siproquin.AlterarDadosTransportadorInternacional((int)ResponsavelTransporte.Destinario, _codigoLancamento, _codigoEmpresa, _codigoFilial, _tipoNota);
            }
        }

        /// <summary>
        /// Returns true only after writing a transporter code, which happens when a national
        /// movement exists for the operation. Otherwise, including for any TipoNota not listed,
        /// nothing is written and false is returned.
        /// </summary>
        public bool ValidarTransportadorNacional(string operacao)
        {
            switch (_tipoNota)
            {
                case TipoNota.Compra:
                    if (VerificarExiteTipoMovimentacaoNacional(operacao))
                    {
                        AlterarTransportadorNacionalCompra();
                        return true;
                    }
                    break;

                case TipoNota.Venda:
                    if (VerificarExiteTipoMovimentacaoNacional(operacao))
                    {
                        AlterarTransportadorNacionalVenda();
                        return true;
                    }
                    break;
                case TipoNota.Notafiscal:
                    if (VerificarExiteTipoMovimentacaoNacional(operacao))
                    {
                        // For Notafiscal notes an operation type of 1 takes the purchase rule, and
                        // every other value takes the sale rule.
                        if (BuscarTipoOperacao() == 1)
                        {
                            AlterarTransportadorNacionalCompra();
                            return true;
                        }

                        AlterarTransportadorNacionalVenda();
                        return true;
                    }
                    break;
            }

            return false;
        }

        /// <summary>
        /// Unlike the national variant, this method does not check for a movement first and returns
        /// nothing. TipoNota values outside the three cases leave the data unchanged.
        /// </summary>
        public void AlterarTransportadorInternacional(int codigoEntidade)
        {
            switch (_tipoNota)
            {
                case TipoNota.Compra:
                    AlterarTransportadorInternacionalCompra(codigoEntidade);
                    break;

                case TipoNota.Venda:
                    AlterarTransportadorInternacionalVenda(codigoEntidade);
                    break;
                case TipoNota.Notafiscal:
                    if (BuscarTipoOperacao() == 1)
                    {
                        AlterarTransportadorInternacionalCompra(codigoEntidade);
                    }
                    else
                    {
                        AlterarTransportadorInternacionalVenda(codigoEntidade);
                    }
                    break;
            }
        }

        /// <summary>
        /// Maps the repository's comparison result to the storage responsible: 1 gives Licensep, 7
        /// gives License, and any other value gives Destinario. The chosen code is written with the
        /// text "NULL" as the last argument and is also returned to the caller.
        /// </summary>
        public ResponsavelTransporte AlterarArmazenamentoInternacional()
        {
            switch (CompararCNPJArmazenamento())
            {
                case 1:
                    _siproquin.AlterarDadosArmazenamentoInternacional((int)ResponsavelTransporte.Licensep, _codigoLancamento, _codigoEmpresa, _codigoFilial, "NULL");
                    return ResponsavelTransporte.Licensep;
                case 7:
                    _siproquin.AlterarDadosArmazenamentoInternacional((int)ResponsavelTransporte.License, _codigoLancamento, _codigoEmpresa, _codigoFilial, "NULL");
                    return ResponsavelTransporte.License;
                default:
                    _siproquin.AlterarDadosArmazenamentoInternacional((int)ResponsavelTransporte.Destinario, _codigoLancamento, _codigoEmpresa, _codigoFilial, "NULL");
                    return ResponsavelTransporte.Destinario;
            }
        }

        /// <summary>
        /// Writes Destinario as storage responsible with the given delivery address item, the same
        /// call that AlterarArmazenamentoInternacional makes with "NULL".
        /// </summary>
        public void InserirDadosEnderecoEntregaInternacional(string itemEnderecoEntrega)
        {
            _siproquin.AlterarDadosArmazenamentoInternacional((int)ResponsavelTransporte.Destinario, _codigoLancamento, _codigoEmpresa, _codigoFilial, itemEnderecoEntrega);
        }
    }
}
