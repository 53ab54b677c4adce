namespace Evrefen.Common.WMI
{
    /// <summary>
    /// Win32 Configuration Manager error code of a device (ConfigManagerErrorCode of CIM classes).
    /// </summary>
    public enum ConfigManagerErrorCodeValues
    {
        /// <summary>
        /// The names are the message texts with non-identifier characters turned into underscores.
        /// The numbers are the codes WMI reports and must stay as they are.
        /// </summary>
        This_device_is_working_properly_ = 0,
        This_device_is_not_configured_correctly_ = 1,
        Windows_cannot_load_the_driver_for_this_device_ = 2,
        The_driver_for_this_device_might_be_corrupted_or_your_system_may_be_running_low_on_memory_or_other_resources_ = 3,
        This_device_is_not_working_properly_One_of_its_drivers_or_your_registry_might_be_corrupted_ = 4,
        The_driver_for_this_device_needs_a_resource_that_Windows_cannot_manage_ = 5,
        The_boot_configuration_for_this_device_conflicts_with_other_devices_ = 6,
        Cannot_filter_ = 7,
        The_driver_loader_for_the_device_is_missing_ = 8,
        This_device_is_not_working_properly_because_the_controlling_firmware_is_reporting_the_resources_for_the_device_incorrectly_ = 9,
        This_device_cannot_start_ = 10,
        This_device_failed_ = 11,
        This_device_cannot_find_enough_free_resources_that_it_can_use_ = 12,
        Windows_cannot_verify_this_device_s_resources_ = 13,
        This_device_cannot_work_properly_until_you_restart_your_computer_ = 14,
        This_device_is_not_working_properly_because_there_is_probably_a_re_enumeration_problem_ = 15,
        Windows_cannot_identify_all_the_resources_this_device_uses_ = 16,
        This_device_is_asking_for_an_unknown_resource_type_ = 17,
        Reinstall_the_drivers_for_this_device_ = 18,
        Failure_using_the_VxD_loader_ = 19,
        Your_registry_might_be_corrupted_ = 20,
        System_failure_Try_changing_the_driver_for_this_device_If_that_does_not_work_see_your_hardware_documentation_Windows_is_removing_this_device_ = 21,
        This_device_is_disabled_ = 22,
        System_failure_Try_changing_the_driver_for_this_device_If_that_doesn_t_work_see_your_hardware_documentation_ = 23,
        This_device_is_not_present_is_not_working_properly_or_does_not_have_all_its_drivers_installed_ = 24,
        Windows_is_still_setting_up_this_device_ = 25,
        /// <summary>
        /// Codes 25 and 26 have the same text, so the second name carries a 0 suffix to stay
        /// unique.
        /// </summary>
        Windows_is_still_setting_up_this_device_0 = 26,
        This_device_does_not_have_valid_log_configuration_ = 27,
        The_drivers_for_this_device_are_not_installed_ = 28,
        This_device_is_disabled_because_the_firmware_of_the_device_did_not_give_it_the_required_resources_ = 29,
        This_device_is_using_an_Interrupt_Request_IRQ_resource_that_another_device_is_using_ = 30,
        This_device_is_not_working_properly_because_Windows_cannot_load_the_drivers_required_for_this_device_ = 31,
        /// <summary>
        /// Casting 32 gives this member. A code above 32 casts to an unnamed value without an
        /// error, so Enum.IsDefined is needed to tell it apart.
        /// </summary>
        NULL_ENUM_VALUE = 32
    }
}
